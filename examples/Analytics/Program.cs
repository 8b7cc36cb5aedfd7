/*
 * Loads the game config into the shared ConfigServer, reads the telemetry rows, and hands them to
 * GameAnalytics; then prints every analysis table as pipe-separated lines, followed by player,
 * session and lobby summaries and the button press counts. The config is loaded before the
 * analytics are built.
 */
using BirdGameData.Analytics;
using Newtonsoft.Json;
using WelteVikCore.Configuration;
using WelteVikCore.Telemetry;

// Turns downloaded telemetry rows into the analysis tables and summaries, with the game's config.
// Usage: dotnet run --project examples/Analytics [config.json] [rows.json]
// Without arguments it reads the samples shipped beside it.
var configPath = args.Length > 0 ? args[0] : Path.Combine(AppContext.BaseDirectory, "config.json");
var rowsPath = args.Length > 1 ? args[1] : Path.Combine(AppContext.BaseDirectory, "rows.json");

// Replaces any config loaded earlier in the process.
ConfigServer.Instance.LoadFromJson(File.ReadAllText(configPath));
var rows = JsonConvert.DeserializeObject<List<TelemetryRowDownload>>(File.ReadAllText(rowsPath));
var analytics = new GameAnalytics(rows);

foreach (var (name, table) in analytics.GetTableNamesAndValues())
{
    Console.WriteLine($"== {name}");
    // Each row's columns are listed once, so the header and the values come from the same
    // reflected list.
    var tableRows = table.Select(row => row.GetColumns().ToList()).ToList();
    if (tableRows.Count == 0)
    {
        Console.WriteLine("(no rows)");
        continue;
    }

    // The header comes from the first row only; later lines match it only while each row yields
    // its columns in that same order.
    Console.WriteLine(string.Join(" | ", tableRows[0].Select(column => column.Name)));
    foreach (var columns in tableRows)
    {
        Console.WriteLine(string.Join(" | ", columns.Select(column => column.Value)));
    }

    Console.WriteLine();
}

Console.WriteLine("== player summaries");
foreach (var player in analytics.Players.Values)
{
    Console.WriteLine(player.ShortSummary());
    Console.WriteLine(player.LongSummary());
}

Console.WriteLine("== session summaries");
foreach (var session in analytics.Sessions.Values)
{
    Console.WriteLine(session.LongSummary());
}

Console.WriteLine("== lobby summaries");
foreach (var lobby in analytics.Lobbies.Values)
{
    Console.WriteLine(lobby.ShortSummary());
}

Console.WriteLine();
Console.WriteLine("== button presses");
foreach (var (description, count) in analytics.ButtonPressedCounts)
{
    Console.WriteLine($"{description}: {count}");
}
