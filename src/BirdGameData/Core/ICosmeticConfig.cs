/*
 * Contract for cosmetic configs to supply a localized name reference, which may be null.
 */
using WelteVikCore.Configuration;

namespace BirdGameData.Core;

public interface ICosmeticConfig
{
    public LocalizedStringReference? GetNameLocalizedString();
}
