/*
 * Gathers statistics for one bird species config from telemetry events. AddEvent receives events
 * one at a time and updates two counters: how many photo-development events included this species,
 * and the total stars gained. The name and rarity columns are read live from the config rather
 * than stored.
 */
using WelteVikCore.Analytics;
using WelteVikCore.Telemetry;
using BirdGameData.Core;
using BirdGameData.Telemetry;
using WelteVik.Generated;

namespace BirdGameData.Analytics;

public class BirdAnalytics : BaseAnalytics
{
    private readonly BirdSpecies _config;

    [DatabaseColumn("number_of_times_included_in_develop", false)]
    private int _numberOfTimesIncludedInDevelop;

    [DatabaseColumn("total_stars_gained", false)]
    private int _totalStarsGained;

    public BirdAnalytics(BirdSpecies config)
    {
        _config = config;
    }

    [DatabaseColumn("rarity", false)]
    private string Rarity => _config.Rarity.ToString();

    [DatabaseColumn("bird_name", true)]
    public string Name => _config.UidAsEnum().ToString();

    public override void AddEvent(TelemetryRowDownload row, TelemetryEvent payload)
    {
        switch (payload)
        {
            case TelemetryEventPhotosDeveloped photos:
            {
                // Contains is a yes/no check, so each development event adds at most one, even if
                // the species appears in the list several times.
                if (photos.BirdSpeciesUsed.Contains(_config.UidAsEnum()))
                {
                    _numberOfTimesIncludedInDevelop++;
                }

                break;
            }
            case TelemetryEventStarsGained starsGained:
            {
                // Adds the gained amount for each StarsGained event, e.g. events of 3 and 2 stars
                // leave the total at 5.
                _totalStarsGained += starsGained.GainedStars;
                break;
            }
        }
    }
}
