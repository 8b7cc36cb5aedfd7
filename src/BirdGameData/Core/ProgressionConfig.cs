/*
 * Holds per-biome star requirements loaded from JSON and answers how many stars a given biome
 * needs.
 */
using Newtonsoft.Json;
using WelteVik.Generated;
using WelteVikCore.Configuration;
using WelteVikCore.Core;
using WelteVikGodot.Configuration;

namespace BirdGameData.Core;

[SerializedTypeId(nameof(ProgressionConfig))]
public class ProgressionConfig : Config
{
    public int GetStarRequirementForBiome(BiomeEnum biomeEnum)
    {
        // A linear scan returns the first matching entry. A biome with no entry, or an empty
        // array, needs 0 stars.
        foreach (var starRequirement in BiomeAndStarRequirements)
        {
            if (starRequirement.BiomeEnum == biomeEnum)
            {
                return starRequirement.RequiredStars;
            }
        }

        return 0;
    }

    [JsonProperty("star_requirements_per_biome")]
    public BiomeAndStarRequirement[] BiomeAndStarRequirements { get; init; } = [];
}
