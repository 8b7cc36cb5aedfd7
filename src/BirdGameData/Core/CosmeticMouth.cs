using WelteVikCore.Configuration;

namespace BirdGameData.Core;

/// <summary>
/// Mouths have no name of their own.
/// </summary>
[SerializedTypeId(nameof(CosmeticMouth))]
public class CosmeticMouth : Config, ICosmeticConfig
{
    public LocalizedStringReference GetNameLocalizedString()
    {
        return null;
    }
}
