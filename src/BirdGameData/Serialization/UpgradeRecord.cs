using Newtonsoft.Json;
using WelteVik.Generated;

namespace BirdGameData.Serialization
{
    /// <summary>
    /// Represents an upgrade to the bird's equipment.
    /// </summary>
    public record UpgradeRecord(
        [property: JsonProperty("upgrade_config_id")]
        EquipmentUpgradeEnum UpgradeConfig,
        [property: JsonProperty("level")] int LevelIndex = 0,
        [property: JsonProperty("enabled")] bool IsEnabled = true);
}
