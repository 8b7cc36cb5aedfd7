/*
 * Pairs a point of interest, stored under "point_of_interest_uid", with whether this is its first
 * sighting.
 */
using Newtonsoft.Json;
using WelteVik.Generated;

namespace BirdGameData.Serialization
{
    public record struct PointOfInterestDescription(
        [property: JsonProperty("point_of_interest_uid")]
        PointOfInterestEnum Config,
        [property: JsonProperty("is_first_sight")]
        bool IsFirstSight);
}
