using Newtonsoft.Json;

namespace BirdGameData.Core
{
    /// <summary>
    /// An upgrade's price: the price of its first level and the growth factor of each next level.
    /// </summary>
    public record struct UpgradePrice(
        [property: JsonProperty("base_price")]
        float BasePrice,
        [property: JsonProperty("growth_per_level")]
        float GrowthPerLevel);
}
