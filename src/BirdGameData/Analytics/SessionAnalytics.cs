/*
 * Gathers the telemetry of one game session. AddEvent widens an estimated start/end window from
 * row timestamps, keeps the app start and stop payloads, and increments counters for purchases,
 * cheats, photos, toggles and other actions. Duration prefers the stop event's own session
 * duration and otherwise falls back to the estimated window. PreviousSession, NextSession and
 * Player are plain settable links assigned from outside. PlayerSessionKind reads only the two
 * neighbour links, and lobbies arrive through AddLobby.
 */
using WelteVikCore.Analytics;
using WelteVikCore.Telemetry;
using Newtonsoft.Json.Linq;
using BirdGameData.Telemetry;
using System.Text;

namespace BirdGameData.Analytics;

public class SessionAnalytics : BaseAnalytics
{
    /// <summary>
    /// No means no too-long loading event; YesButContinued means a finish event came at or after
    /// the latest too-long event; HadAndQuit covers every other case.
    /// </summary>
    public enum LongLoadingScreen
    {
        No,YesButContinued,HadAndQuit
    }

    public SessionAnalytics(string sessionId, string playerId)
    {
        SessionId = sessionId;
        PlayerId = playerId;
    }

    [DatabaseColumn("player_id", isPrimaryKey: false)]
    public string PlayerId { get; }

    [DatabaseColumn("session_id", isPrimaryKey: true)]
    public string SessionId { get; }

    public TelemetryEventAppStarted? AppStarted { get; set; }
    private TelemetryEventAppStopped? AppStopped { get; set; }

    public PlayerAnalytics? Player { get; set; }

    [DatabaseColumn("had_long_loading_screen", false)]
    private LongLoadingScreen LongLoadingScreenStatus
    {
        get
        {
            if (_hadLongLoad)
            {
                if (_finishedLongLoad && _lastLongLoadFinishedTime >= _lastLongLoadTime)
                {
                    return LongLoadingScreen.YesButContinued;
                }
                return LongLoadingScreen.HadAndQuit;
            }
            return LongLoadingScreen.No;
        }
    }
    
    [DatabaseColumn("changed_cosmetic_count", false)]
    private int _changedCosmeticCount;
    [DatabaseColumn("changed_guidebook_photo_count", false)]
    private int _changedGuidebookPhotoCount;
    [DatabaseColumn("cheat_used_count", false)]
    private int _cheatUsedCount;
    [DatabaseColumn("bought_consumable_count", false)]
    private int _consumablesBoughtCount;
    [DatabaseColumn("money_earned_in_session", false)]
    private int _earnedMoney;
    [DatabaseColumn("bought_non_consumable_count", false)]
    private int _nonConsumableItemBoughtCount;
    [DatabaseColumn("branch", false)]
    private string _branch = "unknown";
    [DatabaseColumn("photos_developed_count", false)]
    private int _photosDevelopedCount;
    [DatabaseColumn("upgrades_bought_count", false)]
    private int _upgradeBoughtCount;
    [DatabaseColumn("upgrades_toggled_count", false)]
    private int _upgradeToggledCount;
    [DatabaseColumn("used_controller", false)] 
    private bool _usedController;
    /// <summary>
    /// string.Contains is ordinal and case-sensitive, so a description holding "Wishlist" with a
    /// capital W is not counted.
    /// </summary>
    [DatabaseColumn("wishlist_button_pressed", false)]
    private int WishlistButtonPressed => _buttonPressedEvents.Count(a => a.Description.Contains("wishlist"));
    [DatabaseColumn("discord_button_pressed", false)]
    private int DiscordButtonPressed => _buttonPressedEvents.Count(a => a.Description.Contains("discord"));
    /// <summary>
    /// Returns 0 with no lobbies because LINQ Max throws on an empty sequence.
    /// </summary>
    [DatabaseColumn("biggest_lobby_joined_size", false)]
    public int BiggestLobbySize => _lobbies.Count == 0 ? 0 : _lobbies.Max((a) => a.PeakPlayerCount);
    /// <summary>
    /// Both Steam error fields stay "success" until a Steamworks failure event arrives, and a later
    /// failure overwrites an earlier one.
    /// </summary>
    [DatabaseColumn("steam_error_status", false)]
    private string _steamErrorStatus = "success";
    [DatabaseColumn("steam_error_verbal", false)]
    private string _steamErrorVerbal = "success";

    /// <summary>
    /// Uses UserArgs when the recorded OS name is exactly "macOS" and TrueArgs otherwise, joined
    /// with spaces; with no app start event it returns "unknown".
    /// </summary>
    public string RunCommand
    {
        get
        {
            if (AppStarted != null)
            {
                if (AppStarted.OperatingSystemName == "macOS")
                {
                    return String.Join(" ", AppStarted.UserArgs);
                }
                else
                {
                    return String.Join(" ", AppStarted.TrueArgs);
                }
            }
            else
            {
                return "unknown";
            }
        }
    }

    [DatabaseColumn("duration_minutes", false)]
    public double DurationMinutes => DurationTimeSpan().TotalMinutes;

    [DatabaseColumn("player_session_kind", false)]
    public string PlayerSessionKind
    {
        get
        {
            if (IsFirstSession && IsLastSession)
            {
                return "Only";
            }
            if (IsFirstSession)
            {
                return "First";
            }
            if (IsLastSession)
            {
                return "Last";
            }

            return "Normal";   
        }
    }

    public bool IsFirstSession => PreviousSession == null;
    public bool IsLastSession => NextSession == null;

    /// <summary>
    /// 0 when Duration has neither a stop event nor both estimated timestamps.
    /// </summary>
    public long DurationTicks => Duration()?.Ticks ?? 0L;

    private DateTime? _estimatedStartTime;
    private DateTime? _estimatedEndTime;

    [DatabaseColumn("start_time", false)]
    public DateTime StartTime => _estimatedStartTime ?? DateTime.UtcNow;

    [DatabaseColumn("end_time", false)]
    public DateTime EndTime => _estimatedEndTime ?? DateTime.UtcNow;

    public SessionAnalytics? PreviousSession { get; set; }
    public SessionAnalytics? NextSession { get; set; }

    /// <summary>
    /// A set of resolved config objects, so buying the same apparel config twice counts once in
    /// LongSummary.
    /// </summary>
    private readonly HashSet<WelteVikCore.Configuration.Config> _boughtApparel = new();
    private readonly List<TelemetryEventButtonPressed> _buttonPressedEvents = new List<TelemetryEventButtonPressed>();
    private bool _hadLongLoad = false;
    private bool _finishedLongLoad = false;
    /// <summary>
    /// These start at DateTime.MinValue, so any real timestamp replaces them in the max comparisons
    /// in AddEvent.
    /// </summary>
    private DateTime _lastLongLoadTime;
    private DateTime _lastLongLoadFinishedTime;
    private readonly List<LobbyAnalytics> _lobbies = new List<LobbyAnalytics>();

    public string LongSummary()
    {
        var sb = new StringBuilder();
        sb.Append($"Session {SessionId} played by {PlayerId} on {_branch}");
        var duration = Duration();
        sb.AppendLine();
        if (duration != null)
        {
            sb.Append($"- Ran for {duration}");
            if (AppStopped == null)
            {
                // Without a stop event, the duration shown is the span between the earliest and
                // latest row timestamps.
                sb.Append(" (estimated)");
            }
        }
        sb.AppendLine();

        if (_lobbies.Count > 0)
        {
            sb.AppendLine($"- Joined {_lobbies.Count} lobbies, the biggest of which was {_lobbies.Max(a => a.PeakPlayerCount)} players at its peak");
        }
        sb.AppendLine($"- Bought {_boughtApparel.Count} apparel items");
        sb.AppendLine($"- Bought {_nonConsumableItemBoughtCount} non-consumable items");
        sb.AppendLine($"- Bought {_consumablesBoughtCount} consumable items");
        sb.AppendLine($"- Bought {_upgradeBoughtCount} upgrades");
        sb.AppendLine($"- Toggled Upgrades {_upgradeToggledCount} times");
        sb.AppendLine($"- Used {_cheatUsedCount} cheats");
        sb.AppendLine($"- Changed {_changedGuidebookPhotoCount} photos in guidebook");
        sb.AppendLine($"- Changed cosmetics {_changedCosmeticCount} times");
        sb.AppendLine($"- Developed {_photosDevelopedCount} photos");
        sb.AppendLine($"- Earned ${_earnedMoney}");
        sb.AppendLine($"- Used controller: {_usedController}");
        return sb.ToString();
    }

    /// <summary>
    /// The stop event's reported duration is preferred over the timestamp window; null only when
    /// both are unavailable.
    /// </summary>
    private TimeSpan? Duration()
    {
        if (AppStopped != null)
        {
            return AppStopped.SessionDuration;
        }

        if (_estimatedStartTime != null && _estimatedEndTime != null)
        {
            return _estimatedEndTime.Value - _estimatedStartTime.Value;
        }
        return null;
    }

    /// <summary>
    /// Rebuilt from DurationTicks, so a missing duration becomes TimeSpan.Zero instead of null.
    /// </summary>
    public TimeSpan DurationTimeSpan()
    {
        return new TimeSpan(DurationTicks);
    }

    public override void AddEvent(TelemetryRowDownload row, TelemetryEvent payload)
    {
        if (payload is TelemetryEventAppStarted eventAppStarted)
        {
            AppStarted = eventAppStarted;
        }

        // Every row overwrites the branch, so the branch of the last processed row is kept.
        _branch = row.Branch;
        // Stop events are left out of the window. Example: rows at 10:05, 09:58 and 10:01 give a
        // start of 09:58 and an end of 10:05, whatever order they arrive in.
        if (payload is not TelemetryEventAppStopped)
        {
            if (_estimatedEndTime == null)
            {
                _estimatedEndTime = row.CreatedAtTimeStamp;
            }
            else
            {
                if (_estimatedEndTime.Value < row.CreatedAtTimeStamp)
                {
                    _estimatedEndTime = row.CreatedAtTimeStamp;
                }
            }
            if (_estimatedStartTime == null || _estimatedStartTime.Value > row.CreatedAtTimeStamp)
            {
                _estimatedStartTime = row.CreatedAtTimeStamp;
            }   
        }

        if (payload is TelemetryEventSteamworksFailed eventSteamworksFailed)
        {
            _steamErrorStatus = eventSteamworksFailed.StatusCode;
            _steamErrorVerbal = eventSteamworksFailed.VerbalError;
        }

        if (payload is TelemetryEventLoadingScreenTooLong)
        {
            _hadLongLoad = true;
            // Keeps the latest too-long timestamp, whatever order the events arrive in.
            _lastLongLoadTime = row.CreatedAtTimeStamp > _lastLongLoadTime ? row.CreatedAtTimeStamp : _lastLongLoadTime;
        }

        if (payload is TelemetryEventLoadingScreenLongLoadFinished)
        {
            _finishedLongLoad = true;
            _lastLongLoadFinishedTime = row.CreatedAtTimeStamp > _lastLongLoadFinishedTime ? row.CreatedAtTimeStamp : _lastLongLoadFinishedTime;
        }

        if (payload is TelemetryEventAppStopped eventAppStopped)
        {
            AppStopped = eventAppStopped;
        }

        if (payload is TelemetryEventButtonPressed eventButtonPressed)
        {
            _buttonPressedEvents.Add(eventButtonPressed);
        }

        if (payload is TelemetryEventApparelBought eventApparelBought)
        {
            // The id is cast to uint for the lookup; apparel ids the configuration server cannot
            // resolve are not counted.
            var config = WelteVikCore.Configuration.ConfigServer.Instance.GetInstanceUntyped((uint)eventApparelBought.ConfigId);
            if (config != null)
            {
                _boughtApparel.Add(config);
            }
        }

        if (payload is TelemetryEventCosmeticEquipped eventCosmeticEquipped)
        {
            _changedCosmeticCount++;
        }

        if (payload is TelemetryEventPhotosDeveloped eventPhotosDeveloped)
        {
            _photosDevelopedCount += eventPhotosDeveloped.CountPhotosDeveloped;
            _earnedMoney += eventPhotosDeveloped.GainedMoney;
        }

        if (payload is TelemetryEventChangedGuidebookPhoto eventChangedGuidebookPhoto)
        {
            _changedGuidebookPhotoCount++;
        }

        if (payload is TelemetryEventCheatUsed eventCheatUsed)
        {
            _cheatUsedCount++;
        }

        if (payload is TelemetryEventItemBought eventItemBought)
        {
            // IsConsumable on the item id decides which of the two purchase counters is
            // incremented.
            if (eventItemBought.ItemId.IsConsumable())
            {
                _consumablesBoughtCount++;
            }
            else
            {
                _nonConsumableItemBoughtCount++;
            }
        }

        if (payload is TelemetryEventUpgradeBought eventUpgradeBought)
        {
            _upgradeBoughtCount++;
        }

        if (payload is TelemetryEventUpgradeToggled eventUpgradeToggled)
        {
            _upgradeToggledCount++;
        }

        if (payload is TelemetryEventSwitchedToController eventSwitchedToController)
        {
            _usedController = true;
        }

        // Every event, matched or not, is passed on to the base class after the counters are
        // updated.
        AddEventToSortedList(row, payload);
    }

    /// <summary>
    /// No duplicate check; BiggestLobbySize and LongSummary read every lobby added.
    /// </summary>
    public void AddLobby(LobbyAnalytics lobby)
    {
        _lobbies.Add(lobby);
    }
}
