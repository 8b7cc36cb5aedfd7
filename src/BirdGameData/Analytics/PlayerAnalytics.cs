/*
 * Gathers one player's telemetry into running totals and per-player values, each named for a
 * database column by its DatabaseColumn attribute. AddEvent is called once per event; it tests the
 * payload against several event types and updates counters, dictionaries and lists. Sessions are
 * attached separately through AddSession, and they drive the session count and playtime figures.
 * Totals and averages are computed on each read rather than stored. ShortSummary and LongSummary
 * render the same state as text, and LongSummary also queries the configuration server to list
 * every guidebook slot.
 */
using WelteVikCore.Analytics;
using WelteVikCore.Telemetry;
using WelteVik.Generated;
using Newtonsoft.Json.Linq;
using System.Text;
using BirdGameData.Serialization;
using BirdGameData.Telemetry;

namespace BirdGameData.Analytics;

public class PlayerAnalytics : BaseAnalytics
{
    public PlayerAnalytics(string playerId)
    {
        PlayerId = playerId;
    }
    
    /// <summary>
    /// These counts come straight from the backing lists, so a repeated cheat string or lobby id
    /// adds to the count each time.
    /// </summary>
    [DatabaseColumn("cheats_used", false)]
    public int CheatsUsedCount => _cheatsUsed.Count;
    [DatabaseColumn("number_of_lobbies_joined", false)]
    public int LobbiesJoinedCount => _lobbiesJoined.Count;
    [DatabaseColumn("number_of_sessions", false)]
    private int SessionCount => _sessions.Count;
    
    [DatabaseColumn("player_id", isPrimaryKey: true)]
    public string PlayerId { get; }
    /// <summary>
    /// Set from the most recent photos-developed event rather than summed, unlike
    /// _totalPhotosDeveloped.
    /// </summary>
    [DatabaseColumn("number_of_guidebook_qualified_photos", false)]
    public int NumberOfGuidebookQualifiedPhotos;
    [DatabaseColumn("average_playtime_minutes", false)]
    private double AveragePlaytimeMinutes => AveragePlaytime.TotalMinutes;
    [DatabaseColumn("stars_gained", false)]
    private int _starsGained;
    /// <summary>
    /// The set drops repeats, so two app starts on the same OS list it once; the names are joined
    /// with a comma and a space.
    /// </summary>
    [DatabaseColumn("operating_systems", false)]
    private string OperatingSystems => String.Join(", ", _operatingSystems);
    /// <summary>
    /// Sums each attached session's DurationTicks; a session with no stop event and no timestamps
    /// adds 0.
    /// </summary>
    private long TotalPlaytimeTicks => _sessions.Sum(session => session.DurationTicks);
    [DatabaseColumn("total_playtime_minutes", false)]
    private double TotalPlaytimeMinutes => TotalPlaytime.TotalMinutes;
    private TimeSpan TotalPlaytime => new TimeSpan(TotalPlaytimeTicks);
    [DatabaseColumn("total_photos_developed", false)]
    private int _totalPhotosDeveloped;
    [DatabaseColumn("total_money_gained", false)]
    private int TotalMoneyGained => _moneyGainedPerDevelop.Sum();
    [DatabaseColumn("device_locale", false)]
    private string _deviceLocale = "unknown";
    [DatabaseColumn("game_locale", false)]
    private LocaleEnum _locale = LocaleEnum.None;
    
    private readonly List<string> _cheatsUsed = [];
    /// <summary>
    /// Mean session length by integer tick division, e.g. sessions of 30 and 60 minutes give 45
    /// minutes; with zero sessions it returns zero instead of dividing.
    /// </summary>
    private TimeSpan AveragePlaytime
    {
        get
        {
            if (_sessions.Count == 0)
            {
                return new TimeSpan(0);
            }
            return new TimeSpan(TotalPlaytimeTicks / _sessions.Count);
        }
    }
    private readonly List<ulong> _lobbiesJoined = [];
    private readonly List<int> _moneyGainedPerDevelop = [];
    private readonly HashSet<string> _operatingSystems = [];

    private readonly List<SessionAnalytics> _sessions = [];
    /// <summary>
    /// Star totals per guidebook slot; LongSummary reads a missing key as 0.
    /// </summary>
    private readonly Dictionary<GuidebookKey, int> _starsObtained = new ();
    /// <summary>
    /// Highest level seen for each upgrade.
    /// </summary>
    private readonly Dictionary<WelteVik.Generated.EquipmentUpgradeEnum, int> _upgradeLevels = new ();
    /// <summary>
    /// Latest processed on/off state for each upgrade.
    /// </summary>
    private readonly Dictionary<WelteVik.Generated.EquipmentUpgradeEnum, bool> _upgradeToggleStates = new ();

    /// <summary>
    /// Each check runs on its own against the payload type, and every event, matched or not, is
    /// then handed to the base class's AddEventToSortedList.
    /// </summary>
    public override void AddEvent(TelemetryRowDownload row, TelemetryEvent payload)
    {
        if (payload is TelemetryEventAppStarted eventAppStarted)
        {
            _operatingSystems.Add(eventAppStarted.OperatingSystemName);
            // Overwritten on each app start, so the language from the last processed start is
            // kept.
            _deviceLocale = eventAppStarted.DeviceLanguage;
        }

        if (payload is TelemetryEventLobbyJoined eventLobbyJoined)
        {
            _lobbiesJoined.Add(eventLobbyJoined.LobbyId);
        }

        if (payload is TelemetryEventCheatUsed eventCheatUsed)
        {
            _cheatsUsed.Add(eventCheatUsed.InvokedString());
        }

        if (payload is TelemetryEventStarsGained eventStarsGained)
        {
            _starsGained += eventStarsGained.GainedStars;
            // TryAdd seeds a new key with 0, so the += on the next line does not throw the first
            // time a slot is seen.
            _starsObtained.TryAdd(eventStarsGained.GuidebookPhotoInfo.GuidebookKey, 0);
            _starsObtained[eventStarsGained.GuidebookPhotoInfo.GuidebookKey] += eventStarsGained.GainedStars;
        }

        if (payload is TelemetryEventPhotosDeveloped eventPhotosDeveloped)
        {
            _totalPhotosDeveloped += eventPhotosDeveloped.CountPhotosDeveloped;
            NumberOfGuidebookQualifiedPhotos = eventPhotosDeveloped.GuidebookQualifyingPhotos;
            _moneyGainedPerDevelop.Add(eventPhotosDeveloped.GainedMoney);
        }

        if (payload is TelemetryEventUpgradeBought eventUpgradeBought)
        {
            // Keeps the highest level, so a level 2 event processed after a level 3 event leaves
            // 3.
            var previous = _upgradeLevels.GetValueOrDefault(eventUpgradeBought.ConfigId, 0);
            _upgradeLevels[eventUpgradeBought.ConfigId] = Math.Max(previous, eventUpgradeBought.Level);
        }

        if (payload is TelemetryEventUpgradeToggled eventUpgradeToggled)
        {
            // The last processed toggle wins, whatever its timestamp.
            _upgradeToggleStates[eventUpgradeToggled.ConfigId] = eventUpgradeToggled.IsEnabled;
        }

        if (payload is TelemetryEventLocaleChanged eventLocaleChanged)
        {
            _locale = eventLocaleChanged.Locale;
        }
        
        AddEventToSortedList(row, payload);
    }

    public string ShortSummary()
    {
        // TotalPlaytime and AveragePlaytime print in TimeSpan's default format.
        return $"Player {PlayerId} has played {_sessions.Count} times from {OperatingSystems}, has developed {_totalPhotosDeveloped} photos, for a total playtime of {TotalPlaytime} (avg playtime: {AveragePlaytime}) with locale {_locale}";
    }
    public string LongSummary()
    {
        var sb = new StringBuilder();
        sb.AppendLine($"Player {PlayerId}");

        sb.AppendLine("Guidebook:");
        // Walks every slot from AllGuidebookKeys, not only those with stars, so slots never
        // photographed print as 0 stars.
        foreach (var key in AllGuidebookKeys())
        {
            var stars = _starsObtained.GetValueOrDefault(key);
            sb.AppendLine($"- {stars} stars {key.Species} {key.Pose}");
        }

        // DefaultIfEmpty supplies a single 0, so Min and Max print 0 instead of throwing when no
        // photos were developed.
        sb.AppendLine($"Gained ${TotalMoneyGained} from photos. min: {_moneyGainedPerDevelop.DefaultIfEmpty().Min()} max: {_moneyGainedPerDevelop.DefaultIfEmpty().Max()}");
        if (_totalPhotosDeveloped > 0)
        {
            // Example: 3 qualifying photos out of 12 developed prints 25.0%; the guard above skips
            // the line when nothing was developed.
            sb.AppendLine($"{NumberOfGuidebookQualifiedPhotos} of their photos qualified for guidebook ({((float)NumberOfGuidebookQualifiedPhotos / _totalPhotosDeveloped) * 100f:F1}% of total taken photos)");
        }

        if (_cheatsUsed.Count > 0)
        {
            sb.AppendLine("Cheats:");
            foreach (var c in _cheatsUsed)
            {
                sb.AppendLine($"- {c}");
            }
        }

        sb.AppendLine("Upgrades:");
        foreach (var (upgrade, level) in _upgradeLevels)
        {
            // An upgrade that was never toggled is shown as on.
            bool toggleState = true;
            if (_upgradeToggleStates.TryGetValue(upgrade, out var getState))
            {
                toggleState = getState;
            }
            sb.AppendLine($"- {upgrade} level {level} {(toggleState ? "" : "(turned off)")}");
        }
        
        sb.AppendLine($"Gained {_starsGained} stars");

        sb.AppendLine($"Joined {_lobbiesJoined.Count} lobbies: [{String.Join(", ", _lobbiesJoined)}]");

        sb.AppendLine($"Played {_sessions.Count} sessions");
        return sb.ToString();
    }

    /// <summary>
    /// Yields four poses for each species whose CanSpawn is true, in the order the configuration
    /// server returns them; the order of the four yields sets the print order.
    /// </summary>
    private IEnumerable<GuidebookKey> AllGuidebookKeys()
    {
        foreach (var bird in WelteVikCore.Configuration.ConfigServer.Instance.GetAllInstancesOfType<BirdGameData.Core.BirdSpecies>())
        {
            if (bird.CanSpawn())
            {
                yield return new GuidebookKey(bird.UidAsEnum(), GuidebookPose.PerchedSideView);
                yield return new GuidebookKey(bird.UidAsEnum(), GuidebookPose.PerchFrontView);
                yield return new GuidebookKey(bird.UidAsEnum(), GuidebookPose.PerchBehindView);
                yield return new GuidebookKey(bird.UidAsEnum(), GuidebookPose.InFlight);
            }
        }
    }
    
    /// <summary>
    /// No duplicate check, so adding the same session twice counts its playtime twice.
    /// </summary>
    public void AddSession(SessionAnalytics session)
    {
        _sessions.Add(session);
    }

    /// <summary>
    /// Sorts the stored list in place by StartTime and returns that same list object, so later
    /// AddSession calls show up in it.
    /// </summary>
    public List<SessionAnalytics> GetSortedSessions()
    {
        _sessions.Sort((a, b) => a.StartTime.CompareTo(b.StartTime));
        return _sessions;
    }

}
