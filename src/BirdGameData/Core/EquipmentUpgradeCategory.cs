/*
 * A config record holding only the localized display name of an equipment upgrade category.
 */
using JetBrains.Annotations;
using Newtonsoft.Json;
using WelteVikCore.Configuration;

namespace BirdGameData.Core;

[SerializedTypeId("EquipmentUpgradeCategory")]
[UsedImplicitly]
public class EquipmentUpgradeCategory : Config
{
    [JsonProperty("name")]
    public LocalizedStringReference CategoryNameLocalized { get; set; }
}
