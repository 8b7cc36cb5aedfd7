/*
 * Pairs a biome with a required star count, stored in JSON under the keys biome and
 * required_stars.
 */
using Newtonsoft.Json;
using WelteVik.Generated;

namespace BirdGameData.Core
{
    public record struct BiomeAndStarRequirement(
        [property: JsonProperty("biome")]
        BiomeEnum BiomeEnum,
        [property: JsonProperty("required_stars")]
        int RequiredStars);
}
