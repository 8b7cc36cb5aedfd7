using Newtonsoft.Json;
using WelteVik.Generated;
using WelteVikCore.Configuration;

namespace BirdGameData.Core;

[SerializedTypeId(nameof(BirdSpecies))]
public class BirdSpecies : Config
{
    [JsonProperty("rarity")]
    public RarityEnum Rarity { get; init; }

    [JsonProperty("dimensions")]
    public BirdDimensionsForAllPoses Dimensions { get; init; }

    /// <summary>
    /// Birds spawn by rarity, so a species without one never spawns.
    /// </summary>
    public bool CanSpawn()
    {
        return Rarity != RarityEnum.None;
    }
}
