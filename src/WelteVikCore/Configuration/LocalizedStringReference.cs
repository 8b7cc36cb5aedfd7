using BirdGameData.Core;
using Newtonsoft.Json;
using WelteVik.Generated;

namespace WelteVikCore.Configuration;

/// <summary>
/// A key of the localization table; its text comes from the LocalizationRootTable config.
/// </summary>
public class LocalizedStringReference
{
    /// <summary>
    /// The locale that texts are given in; English is the fallback.
    /// </summary>
    public static LocaleEnum CurrentLocale { get; set; } = LocaleEnum.English;

    [JsonProperty("id")]
    public LocalizationTableIds Id { get; set; }

    public TranslatedString TranslatedWithFallbackLocale()
    {
        if (Id == LocalizationTableIds.None || !Enum.IsDefined(Id))
        {
            return new TranslatedString(string.Empty, TranslationResult.NoSlug);
        }

        var texts = ConfigServer.Instance.GetAllInstancesOfType<LocalizationRootTable>().FirstOrDefault()?.Texts.GetValueOrDefault(Id);
        if (texts != null && (texts.TryGetValue(CurrentLocale, out var text) || texts.TryGetValue(LocaleEnum.English, out text)))
        {
            return new TranslatedString(text, TranslationResult.Success);
        }

        return new TranslatedString(Id.ToString(), TranslationResult.NoTranslationForLocale);
    }
}

public readonly record struct TranslatedString(string Content, TranslationResult Result)
{
    public static implicit operator string(TranslatedString translated) => translated.Content;
}
