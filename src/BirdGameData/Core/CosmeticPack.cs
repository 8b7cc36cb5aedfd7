using Newtonsoft.Json;
using WelteVik.Generated;
using WelteVikCore.Configuration;

namespace BirdGameData.Core;

/// <summary>
/// A catalogue of cosmetics; a pack with a required DLC holds DLC cosmetics.
/// </summary>
[SerializedTypeId("CosmeticCatalogue")]
public class CosmeticPack : Config
{
    [JsonProperty("required_dlc")]
    public DlcEnum RequiredDlc { get; init; }

    [JsonProperty("cosmetics")]
    public AnyConfigEnum[] Cosmetics { get; init; } = [];

    public IEnumerable<uint> AllCosmeticIds()
    {
        return Cosmetics.Select(cosmetic => (uint)cosmetic);
    }
}
