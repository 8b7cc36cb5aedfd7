/*
 * Records one cheat usage per object: the command, its arguments and the sending player's id. The
 * row is keyed by an id drawn from a public static counter. Each cheat event passed to AddEvent
 * overwrites the values stored by the previous one.
 */
using WelteVikCore.Analytics;
using WelteVikCore.Telemetry;
using BirdGameData.Telemetry;

namespace BirdGameData.Analytics;

public class CheatAnalytics : BaseAnalytics
{
    public static int IdPool = 0;
    
    [DatabaseColumn("cheat_usage_id", true)]
    public int CheatUsageId { get; set; } = IdPool++;

    [DatabaseColumn("args", false)]
    private string _args = string.Empty;
    
    [DatabaseColumn("command", false)]
    private string _command = string.Empty;

    [DatabaseColumn("player_id", false)]
    public string PlayerId { get; private set; } = "unknown";

    [DatabaseColumn("number_of_cheats_used_by_player", false)]
    public int NumberOfCheatsUsedByPlayer { get; set; } = 0;
    
    public override void AddEvent(TelemetryRowDownload row, TelemetryEvent payload)
    {
        switch (payload)
        {
            case TelemetryEventCheatUsed cheatUsed:
            {
                _command = cheatUsed.Command;
                // The arguments are joined with spaces, e.g. ["a","b"] becomes "a b"; an empty
                // argument list gives an empty string.
                _args = string.Join(" ", cheatUsed.Args);
                PlayerId = row.PlayerId;
                break;
            }
        }
    }
}
