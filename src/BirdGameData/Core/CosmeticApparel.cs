/*
 * A cosmetic config for an apparel slot, stored under the type id CosmeticApparel; its name is the
 * localization key read from "name", returned as it is.
 */
using BirdGameData.Serialization;
using Newtonsoft.Json;
using WelteVikCore.Configuration;

namespace BirdGameData.Core;

[SerializedTypeId(nameof(CosmeticApparel))]
public class CosmeticApparel : Config, ICosmeticConfig
{
    [JsonProperty("slot")]
    public ApparelSlot Slot { get; init; }

    [JsonProperty("name")]
    public LocalizedStringReference PlayerFacingNameLocalized { get; set; }

    public LocalizedStringReference GetNameLocalizedString()
    {
        return PlayerFacingNameLocalized;
    }
}
