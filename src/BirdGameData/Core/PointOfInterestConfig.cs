/*
 * Config for a point of interest, read from JSON: localized name and description references plus
 * its biome, registered under the type id PointOfInterest.
 */
using Newtonsoft.Json;
using WelteVik.Generated;
using WelteVikCore.Configuration;
using WelteVikGodot.Configuration;

namespace BirdGameData.Core;

[SerializedTypeId("PointOfInterest")]
public class PointOfInterestConfig : Config
{
    [JsonProperty("display_name")]
    public LocalizedStringReference Name { get; set; }

    [JsonProperty("description")]
    public LocalizedStringReference Description { get; set; }

    [JsonProperty("biome")]
    public BiomeEnum Biome { get; set; }
}
