/*
 * Checks that GameAnalytics turns telemetry rows into its per-entity tables and counts. Each test
 * loads a config through TestSetup before it builds the analytics. Rows are built with Row from a
 * player, a session, a minute offset, an event type and a JSON payload. Results are read either
 * from the keyed collections (Lobbies, Sessions, Cosmetics, Players, Cheats) or from the column
 * dictionaries that GetTableNamesAndValues yields.
 */
using BirdGameData.Analytics;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using WelteVik.Generated;
using WelteVikCore.Telemetry;
using Xunit;

namespace BirdGameData.Tests;

public class AnalyticsTests
{
    /// <summary>
    /// Rows are stamped the given number of minutes after one fixed UTC start, so the minute
    /// argument alone sets their order in time; the branch is always public.
    /// </summary>
    private static TelemetryRowDownload Row(string player, string session, int minute, string eventType, string payload)
    {
        return new TelemetryRowDownload
        {
            PlayerId = player,
            SessionId = session,
            Branch = "public",
            CreatedAtTimeStamp = new DateTime(2026, 11, 1, 10, 0, 0, DateTimeKind.Utc).AddMinutes(minute),
            EventType = eventType,
            Payload = JToken.Parse(payload),
        };
    }

    /// <summary>
    /// Loads an empty config before the rows are analyzed, so config lookups in these tests find no
    /// entries.
    /// </summary>
    private static GameAnalytics Analyze(params TelemetryRowDownload[] rows)
    {
        TestSetup.LoadConfig("{}");
        return new GameAnalytics([.. rows]);
    }

    [Fact]
    public void SampleRowsFillTheNineTables()
    {
        // The sample config and rows are read from a Samples folder beside the test binary.
        var samples = Path.Combine(AppContext.BaseDirectory, "Samples");
        TestSetup.LoadConfig(File.ReadAllText(Path.Combine(samples, "config.json")));
        var rows = JsonConvert.DeserializeObject<List<TelemetryRowDownload>>(File.ReadAllText(Path.Combine(samples, "rows.json")));

        var tables = new GameAnalytics(rows!).GetTableNamesAndValues().ToDictionary(
            table => table.Item1,
            table => table.Item2.Select(row => row.GetColumns().ToDictionary(column => column.Name, column => column.Value)).ToList());

        // Assert.Equal on the keys checks both the nine names and the order in which
        // GetTableNamesAndValues gives them.
        Assert.Equal(["players", "sessions", "lobbies", "cosmetics", "upgrades", "items", "birds", "cheats", "guidebooks"], tables.Keys);
        var ana = tables["players"].Single(player => (string)player["player_id"] == "player-ana");
        // Column values are boxed objects compared with Equals, so the tuple also fixes their
        // types: playtime 50.0 is a double and money 120 is an int, and an int 50 would not match
        // the playtime.
        Assert.Equal((2, 50.0, 120, "fr_FR"), (ana["number_of_sessions"], ana["total_playtime_minutes"], ana["total_money_gained"], ana["device_locale"]));
        var lastSession = tables["sessions"].Single(session => (string)session["session_id"] == "session-2");
        Assert.Equal(("Last", 20.0, "beta"), (lastSession["player_session_kind"], lastSession["duration_minutes"], lastSession["branch"]));
        var lobby = tables["lobbies"].Single(row => (string)row["lobby_id"] == "1001");
        Assert.Equal(("player-ana", 2, false, 30.0, 38.0), (lobby["player_id"], lobby["peak_player_count"], lobby["poop_enabled"],
            lobby["shortest_associated_session_minutes"], lobby["longest_associated_session_minutes"]));
        Assert.Contains(tables["cosmetics"], row => (string)row["cosmetic_name"] == "Camo Cap" && (int)row["number_of_times_equipped"] == 1);
        Assert.Contains(tables["cosmetics"], row => (string)row["cosmetic_name"] == "Blue Shirt" && (bool)row["is_dlc"]);
        Assert.Contains(tables["upgrades"], row => (string)row["upgrade_name"] == "CameraZoomLevel" && (int)row["total_times_toggled_off"] == 1);
        Assert.Equal(3, tables["items"].Single()["total_quantity_bought"]);
        Assert.Contains(tables["birds"], row => (string)row["bird_name"] == "Mallard" && (int)row["number_of_times_included_in_develop"] == 1);
        Assert.Equal("give_money", tables["cheats"].Single()["command"]);
        Assert.All(tables["guidebooks"], row => Assert.True(row.ContainsKey("primary_id")));
    }

    [Fact]
    public void SinglePlayerLobbiesGetOneKeyPerJoinOfEachPlayer()
    {
        var analytics = Analyze(
            Row("a", "a1", 0, "lobby_joined", """{"lobby_id": 0, "player_count": 1}"""),
            Row("a", "a1", 1, "lobby_joined", """{"lobby_id": 0, "player_count": 1}"""),
            Row("b", "b1", 2, "lobby_joined", """{"lobby_id": 0, "player_count": 1}"""),
            Row("b", "b1", 3, "lobby_joined", """{"lobby_id": 7, "player_count": 2}"""));

        // Each join to lobby 0 with one player gets its own key, numbered per player from 0.
        // Player a joins twice, giving a_0 and a_1, and player b once, giving b_0, while lobby 7
        // keeps its id. The keys are compared in order.
        Assert.Equal(["SinglePlayer:a_0", "SinglePlayer:a_1", "SinglePlayer:b_0", "7"], analytics.Lobbies.Keys);
    }

    [Fact]
    public void EachCheatCountsTheCheatsOfItsPlayer()
    {
        var analytics = Analyze(
            Row("a", "a1", 0, "cheat_used", """{"command": "fly"}"""),
            Row("a", "a1", 1, "cheat_used", """{"command": "give_money", "args": ["5", "x"]}"""),
            Row("b", "b1", 2, "cheat_used", """{"command": "fly"}"""));

        // The count is the player's total, repeated on each of their cheat rows: a used two
        // cheats, so both of a's rows read 2.
        Assert.Equal([("a", 2), ("a", 2), ("b", 1)], analytics.Cheats.Select(cheat => (cheat.PlayerId, cheat.NumberOfCheatsUsedByPlayer)));
        // The long summary lists a cheat as a dash followed by its command and its arguments,
        // joined by spaces.
        Assert.Equal("- give_money 5 x", analytics.Players["a"].LongSummary().Split('\n').Single(line => line.StartsWith("- give")).Trim());
    }

    [Fact]
    public void UnreadablePayloadsAreDroppedFromEveryTable()
    {
        // The payloads are an unknown event type, a lobby id that is not a number, and an array
        // where a number is expected. Because every table stays empty, not even a player row is
        // made for ghost.
        var analytics = Analyze(
            Row("ghost", "g1", 0, "weather_changed", """{"weather": "rain"}"""),
            Row("ghost", "g1", 1, "lobby_joined", """{"lobby_id": "not a number"}"""),
            Row("ghost", "g1", 2, "stars_gained", """{"gained_stars": [1, 2]}"""));

        Assert.All(analytics.GetTableNamesAndValues(), table => Assert.Empty(table.Item2));
        Assert.Empty(analytics.ButtonPressedCounts);
    }

    [Fact]
    public void SessionsOfAPlayerAreFirstNormalAndLastByStartTime()
    {
        // The rows arrive out of time order. The kinds follow the start minutes 0, 100 and 300,
        // and a player with a single session gets Only.
        var analytics = Analyze(
            Row("a", "late", 300, "app_started", "{}"),
            Row("a", "early", 0, "app_started", "{}"),
            Row("a", "middle", 100, "app_started", "{}"),
            Row("b", "alone", 50, "app_started", "{}"));

        Assert.Equal("First", analytics.Sessions["early"].PlayerSessionKind);
        Assert.Equal("Normal", analytics.Sessions["middle"].PlayerSessionKind);
        Assert.Equal("Last", analytics.Sessions["late"].PlayerSessionKind);
        Assert.Equal("Only", analytics.Sessions["alone"].PlayerSessionKind);
        Assert.Same(analytics.Sessions["early"], analytics.Sessions["middle"].PreviousSession);
    }

    [Fact]
    public void ALobbyWithNoLinkedSessionStillGivesItsRow()
    {
        // Built directly with no sessions, the lobby still yields its columns, with both session
        // bounds at 0.0.
        var columns = new LobbyAnalytics("7").GetColumns().ToDictionary(c => c.Name, c => c.Value);

        Assert.Equal((0.0, 0.0), (columns["shortest_associated_session_minutes"], columns["longest_associated_session_minutes"]));
    }

    [Fact]
    public void ACosmeticAbsentFromConfigGetsAPlaceholderRow()
    {
        // Config id 12345 is absent from the empty config that Analyze loads.
        var analytics = Analyze(
            Row("a", "a1", 0, "cosmetic_equipped", """{"config_id": 12345}"""),
            Row("a", "a1", 1, "apparel_bought", """{"config_id": 12345}"""));

        var columns = analytics.Cosmetics[(AnyConfigEnum)12345].GetColumns().ToDictionary(c => c.Name, c => c.Value);
        // The row keeps None for slot and name and false for is_dlc, and it still counts the
        // purchase.
        Assert.Equal(("None", "None", 1, 0, false), (columns["slot"], columns["cosmetic_name"], columns["number_of_times_bought"],
            columns["number_of_times_equipped"], columns["is_dlc"]));
    }

    [Fact]
    public void ButtonPressesAreCountedByDescription()
    {
        var analytics = Analyze(
            Row("a", "a1", 0, "button_pressed", """{"description": "menu_wishlist"}"""),
            Row("b", "b1", 1, "button_pressed", """{"description": "menu_wishlist"}"""),
            Row("b", "b1", 2, "button_pressed", """{"description": "menu_discord"}"""));

        // Presses are summed per description over all players. The session columns count only that
        // session's presses, here one of each in b1.
        Assert.Equal(new Dictionary<string, int> { ["menu_wishlist"] = 2, ["menu_discord"] = 1 }, analytics.ButtonPressedCounts);
        var session = analytics.Sessions["b1"].GetColumns().ToDictionary(c => c.Name, c => c.Value);
        Assert.Equal((1, 1), (session["wishlist_button_pressed"], session["discord_button_pressed"]));
    }
}
