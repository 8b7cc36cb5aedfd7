using WelteVikCore.Configuration;

namespace BirdGameData.Core;

/// <summary>
/// Eyes have no name of their own.
/// </summary>
[SerializedTypeId(nameof(CosmeticEye))]
public class CosmeticEye : Config, ICosmeticConfig
{
    public LocalizedStringReference GetNameLocalizedString()
    {
        return null;
    }
}
