/*
 * Collects one lobby's join events: its owner, settings, peak player count, and the ids of the
 * players and sessions seen. GameAnalytics later resolves those ids into objects through AddPlayer
 * and AddSession. Columns derived from settings read false or "unknown" until an owner join
 * supplies settings.
 */
using System.Linq;
using BirdGameData.Serialization;
using BirdGameData.Telemetry;
using WelteVik.Generated;
using WelteVikCore.Analytics;
using WelteVikCore.Telemetry;

namespace BirdGameData.Analytics;

public class LobbyAnalytics(string lobbyId) : BaseAnalytics
{
    private readonly List<PlayerAnalytics> _players = [];

    private readonly List<SessionAnalytics> _sessions = [];
    [DatabaseColumn("lobby_id", true)] private readonly string _lobbyId = lobbyId;
    private LobbySettings? _lobbySettings;

    /// <summary>
    /// Stays "unknown" until a join flagged as owner arrives.
    /// </summary>
    [DatabaseColumn("player_id", false)] public string OwnerId { get; private set; } = "unknown";

    public HashSet<string> PlayerIds { get; } = [];

    public HashSet<string> SessionIds { get; } = [];

    [DatabaseColumn("poop_enabled", false)]
    private bool Poop => _lobbySettings?.EnableBirdPoop ?? false;

    [DatabaseColumn("voice_enabled", false)]
    private bool Voice => _lobbySettings?.EnableVoiceChat ?? false;

    [DatabaseColumn("shiny_enabled", false)]
    private bool Shiny => _lobbySettings?.EnableShinyBirds ?? false;

    [DatabaseColumn("progression_mode", false)]
    private string ProgressionMode => _lobbySettings?.BiomeProgressionMode.ToString() ?? "unknown";

    [DatabaseColumn("lobby_mode", false)]
    private string LobbyModeName => _lobbySettings?.LobbyMode.ToString() ?? "unknown";

    [DatabaseColumn("shortest_associated_session_minutes", false)]
    private double ShortestSessionLength => _sessions.Count == 0 ? 0 : _sessions.Min(a => a.DurationTimeSpan().TotalMinutes);

    [DatabaseColumn("longest_associated_session_minutes", false)]
    private double LongestSessionLength => _sessions.Count == 0 ? 0 : _sessions.Max(a => a.DurationTimeSpan().TotalMinutes);

    [DatabaseColumn("peak_player_count", false)]
    public int PeakPlayerCount { get; private set; }

    public PlayerAnalytics? Owner { get; set; }

    public override void AddEvent(TelemetryRowDownload row, TelemetryEvent payload)
    {
        if (payload is TelemetryEventLobbyJoined je)
        {
            // Only an owner's join sets the owner and settings; if several such joins arrive, the
            // last one wins.
            if (je.IsOwner)
            {
                OwnerId = row.PlayerId;
                _lobbySettings = je.LobbySettings;
            }

            // Keeps the highest PlayerCount reported by any join, so joins reporting 2, 4 and 3
            // leave 4.
            PeakPlayerCount = Math.Max(je.PlayerCount, PeakPlayerCount);

            // The sets absorb repeated joins by the same player or session.
            PlayerIds.Add(row.PlayerId);

            SessionIds.Add(row.SessionId);
        }

        // Every event routed here is passed on, whether or not it is a lobby join.
        AddEventToSortedList(row, payload);
    }

    public string ShortSummary()
    {
        var idStr = "Lobby " + _lobbyId;

        long totalTicks = 0;
        long avgTicks = 0;
        foreach (var session in _sessions)
        {
            totalTicks += session.DurationTicks;
        }

        if (_sessions.Count > 0)
        {
            // Integer division truncates, so session durations of 10 and 15 ticks average to 12;
            // the average stays 0 when no sessions are linked.
            avgTicks = totalTicks / _sessions.Count;
        }

        return
            $"{idStr} had a peak player count of {PeakPlayerCount}, players in this lobby played for {new TimeSpan(avgTicks)} on average, settings: {_lobbySettings}";
    }

    public void AddPlayer(PlayerAnalytics player)
    {
        _players.Add(player);
    }

    public void AddSession(SessionAnalytics session)
    {
        _sessions.Add(session);
    }
}
