/*
 * Totals the stars one player has gained for one guidebook species and pose, and exposes the bird,
 * pose, star total and player id as database columns.
 */
using BirdGameData.Serialization;
using BirdGameData.Telemetry;
using WelteVik.Generated;
using WelteVikCore.Analytics;
using WelteVikCore.Telemetry;

namespace BirdGameData.Analytics;

public class GuidebookAnalytics : BaseAnalyticsWithSimplePrimaryKey
{
    [DatabaseColumn("bird", false)] private BirdSpeciesEnum _bird;

    [DatabaseColumn("pose", false)] private GuidebookPose _pose;

    [DatabaseColumn("total_stars", false)] private int _totalStars;

    [DatabaseColumn("player_id", false)] private string _playerId = string.Empty;

    public GuidebookAnalytics(string playerId, GuidebookKey guidebookKey)
    {
        _playerId = playerId;
        _bird = guidebookKey.Species;
        _pose = guidebookKey.Pose;
    }

    public override void AddEvent(TelemetryRowDownload row, TelemetryEvent payload)
    {
        if (payload is TelemetryEventStarsGained starsGainedEvent)
        {
            // Each stars-gained event routed here adds its GainedStars to the total, which starts
            // at 0; every other event type is ignored.
            _totalStars += starsGainedEvent.GainedStars;
        }
    }
}
