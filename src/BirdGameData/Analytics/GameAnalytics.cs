/*
 * Builds in-memory analytics tables from downloaded telemetry rows, all within the constructor. It
 * first seeds bird, cosmetic and upgrade entries from the config instances. It then routes each
 * row's decoded payload to every aggregator whose type or interface it matches, creating lobby,
 * item, guidebook, cheat, player and session entries as needed. Once every row has been consumed,
 * it links the objects together: cheat counts from players, sessions to players, previous and next
 * session chains, and lobbies to their players, sessions and owner. GetTableNamesAndValues then
 * exposes the filled collections under table names.
 */
using System.Linq;
using BirdGameData.Core;
using BirdGameData.Serialization;
using BirdGameData.Telemetry;
using WelteVik.Generated;
using WelteVikCore.Analytics;
using WelteVikCore.Configuration;
using WelteVikCore.Core;
using WelteVikCore.Telemetry;

namespace BirdGameData.Analytics;

public class GameAnalytics
{
    /// <summary>
    /// The phases run in a fixed order: seeding, then row routing, then linking. Linking has to
    /// come last because it looks up players and sessions that only exist once all rows are read.
    /// </summary>
    public GameAnalytics(List<TelemetryRowDownload> rows)
    {
        // Initialize all the birds
        foreach (var bird in ConfigServer.Instance.GetAllInstancesOfType<BirdSpecies>())
        {
            // Bird and upgrade events later index these dictionaries directly, so every species or
            // upgrade an event names must already be seeded here, or the indexer throws.
            Birds[bird.UidAsEnum()] = new BirdAnalytics(bird);
        }

        // Initialize all cosmetics
        var dlcCosmetics = new HashSet<uint>();
        // Collects the ids of every cosmetic that belongs to a pack requiring a DLC; packs whose
        // RequiredDlc is None are skipped.
        foreach (var pack in ConfigServer.Instance.GetAllInstancesOfType<CosmeticPack>())
        {
            if (pack.RequiredDlc == DlcEnum.None)
            {
                continue;
            }

            foreach (var uid in pack.AllCosmeticIds())
            {
                dlcCosmetics.Add(uid);
            }
        }

        foreach (var pc in ConfigServer.Instance.GetAllInstancesOfType<ICosmeticConfig>())
        {
            // Only cosmetic configs that are also Config instances get a seeded entry, since the
            // key comes from config.UidAsEnum().
            if (pc is not Config config)
            {
                continue;
            }

            // The DLC flag is true when this cosmetic's Uid appeared in any DLC pack collected
            // above.
            Cosmetics[config.UidAsEnum()] = new CosmeticAnalytics(config, dlcCosmetics.Contains(config.Uid()));
        }

        // Initialize all equipment upgrades
        foreach (var upgrade in ConfigServer.Instance.GetAllInstancesOfType<EquipmentUpgrade>())
        {
            Upgrades[upgrade.UidAsEnum()] = new UpgradeAnalytics(upgrade);
        }

        // Counts each player's single-player lobby joins so that each such join gets its own lobby
        // key.
        var singlePlayerCounter = new Dictionary<string, int>();

        foreach (var row in rows)
        {
            // Each payload is tested against every category independently, so one event can feed
            // several aggregators. Every non-null payload also reaches its player and session.
            var payload = row.ReadPayload();
            // An unreadable row is skipped entirely and counts toward no player or session.
            if (payload is null)
            {
                continue;
            }

            // Lobby events
            if (payload is TelemetryEventLobbyJoined lobbyEvent)
            {
                var lobbyId = lobbyEvent.LobbyId;
                var lobbyIdString = lobbyEvent.LobbyId.ToString();

                // A lobby id of 0 gets a per-join key built from the counter. For example, player
                // p1's first such join gets SinglePlayer:p1_0 and the second gets
                // SinglePlayer:p1_1, because the post-increment reads the value before raising it.
                if (lobbyId == 0)
                {
                    singlePlayerCounter.TryAdd(row.PlayerId, 0);
                    lobbyIdString = $"SinglePlayer:{row.PlayerId}_{singlePlayerCounter[row.PlayerId]++}";
                }

                // Joins with the same non-zero id, from any player, share one LobbyAnalytics.
                var la = Lobbies.GetOrCreateValue(lobbyIdString, () => new LobbyAnalytics(lobbyIdString));

                la.AddEvent(row, payload);
            }

            // Cosmetic events
            if (payload is ITelemetryEventInvolvingCosmetic cosmeticEvent)
            {
                foreach (var cosmeticType in cosmeticEvent.GetInvolvedCosmetics())
                {
                    // A cosmetic missing from the config gets a placeholder entry built from a
                    // blank CosmeticApparel and marked non-DLC, so its events are still counted.
                    Cosmetics.TryAdd(cosmeticType, new CosmeticAnalytics(new CosmeticApparel(), false));
                    Cosmetics[cosmeticType].AddEvent(row, payload);
                }
            }

            // Bird events
            if (payload is ITelemetryEventInvolvingBirds birdEvent)
            {
                foreach (var type in birdEvent.GetInvolvedBirds())
                {
                    // Indexes without a check, which relies on the seeding above.
                    Birds[type].AddEvent(row, payload);
                }
            }

            // Upgrade events
            if (payload is ITelemetryEventInvolvingUpgrade upgradeEvent)
            {
                foreach (var type in upgradeEvent.GetInvolvedUpgrades())
                {
                    // Indexes without a check, which relies on the seeding above.
                    Upgrades[type].AddEvent(row, payload);
                }
            }

            // Item events
            if (payload is ITelemetryEventInvolvingItem itemEvent)
            {
                foreach (var itemId in itemEvent.GetInvolvedItems())
                {
                    Items.GetOrCreateValue(itemId, () => new ItemAnalytics(itemId)).AddEvent(row, payload);
                }
            }

            if (payload is TelemetryEventCheatUsed)
            {
                // Each cheat event becomes its own row rather than being aggregated.
                var cheat = new CheatAnalytics();
                cheat.AddEvent(row, payload);
                Cheats.Add(cheat);
            }

            if (payload is TelemetryEventStarsGained starsGainedEvent)
            {
                var guidebookKey = starsGainedEvent.GuidebookPhotoInfo.GuidebookKey;
                // The key combines the player id with the serialized guidebook key, so two players
                // with the same species and pose are tallied separately.
                var guidebookKeyString = $"{row.PlayerId}_{guidebookKey.Serialized()}";
                var guidebook = Guidebooks.GetOrCreateValue(guidebookKeyString,
                    () => new GuidebookAnalytics(row.PlayerId, guidebookKey)
                );
                guidebook.AddEvent(row, payload);
            }

            // This needs to be before the session analytics
            // Add player analytics
            Players.GetOrCreateValue(row.PlayerId, () => new PlayerAnalytics(row.PlayerId))
                .AddEvent(row, payload);

            // Add session analytics
            Sessions.GetOrCreateValue(row.SessionId,
                    () => new SessionAnalytics(row.SessionId, row.PlayerId))
                .AddEvent(row, payload);

            // Button pressed events
            if (payload is TelemetryEventButtonPressed buttonEvent)
            {
                // A description seen for the first time starts at 0 and is then raised to 1.
                ButtonPressedCounts.TryAdd(buttonEvent.Description, 0);
                ButtonPressedCounts[buttonEvent.Description]++;
            }
        }

        foreach (var cheat in Cheats)
        {
            // This runs after every row is read, so the player's cheat count is final. It falls
            // back to 0 when the cheat's player is absent.
            cheat.NumberOfCheatsUsedByPlayer = Players.GetValueOrDefault(cheat.PlayerId)?.CheatsUsedCount ?? 0;
        }

        foreach (var sa in Sessions.Values)
        {
            // Only sessions whose player id is found are linked in both directions.
            if (Players.TryGetValue(sa.PlayerId, out var player))
            {
                player.AddSession(sa);
                sa.Player = player;
            }
        }

        // Add Previous Session and Next Session
        foreach (var pa in Players.Values)
        {
            // Adjacent entries of the returned list are chained. For example, [A, B, C] gives
            // A.Next=B, B.Prev=A, B.Next=C and C.Prev=B; a player with a single session gets no
            // links.
            var sessions = pa.GetSortedSessions();
            for (var i = 1; i < sessions.Count; i++)
            {
                if (!sessions.IsValidIndex(i))
                {
                    continue;
                }

                sessions[i].PreviousSession = sessions[i - 1];
                sessions[i - 1].NextSession = sessions[i];
            }
        }


        // The lobby's PlayerIds and SessionIds were filled by its AddEvent calls; here they are
        // resolved into objects.
        foreach (var la in Lobbies.Values)
        {
            foreach (var playerId in la.PlayerIds)
            {
                if (Players.TryGetValue(playerId, out var player))
                {
                    la.AddPlayer(player);
                }
            }

            foreach (var sessionId in la.SessionIds)
            {
                if (Sessions.TryGetValue(sessionId, out var session))
                {
                    la.AddSession(session);
                    // Links lobby and session to each other in both directions.
                    session.AddLobby(la);
                }
            }

            // OwnerId stays "unknown" unless an owner join was seen, so Owner is set only when
            // that id matches a player.
            if (Players.TryGetValue(la.OwnerId, out var owner))
            {
                la.Owner = owner;
            }
        }
    }

    public Dictionary<EquipmentUpgradeEnum, UpgradeAnalytics> Upgrades { get; } = new();

    public Dictionary<string, LobbyAnalytics> Lobbies { get; } = new();
    public Dictionary<string, SessionAnalytics> Sessions { get; } = new();
    public Dictionary<string, PlayerAnalytics> Players { get; } = new();
    public Dictionary<string, GuidebookAnalytics> Guidebooks { get; } = new();

    public Dictionary<string, int> ButtonPressedCounts { get; } = new();

    public Dictionary<AnyConfigEnum, CosmeticAnalytics> Cosmetics { get; } = new();
    public Dictionary<ItemId, ItemAnalytics> Items { get; } = new();
    public Dictionary<BirdSpeciesEnum, BirdAnalytics> Birds { get; } = new();
    public List<CheatAnalytics> Cheats { get; } = [];

    /// <summary>
    /// Yields (table name, rows) pairs in a fixed order over the live collections, evaluated lazily
    /// as the caller enumerates.
    /// </summary>
    public IEnumerable<(string, IEnumerable<BaseAnalytics>)> GetTableNamesAndValues()
    {
        yield return ("players", Players.Values);
        yield return ("sessions", Sessions.Values);
        yield return ("lobbies", Lobbies.Values);
        yield return ("cosmetics", Cosmetics.Values);
        yield return ("upgrades", Upgrades.Values);
        yield return ("items", Items.Values);
        yield return ("birds", Birds.Values);
        yield return ("cheats", Cheats);
        yield return ("guidebooks", Guidebooks.Values);
    }
}
