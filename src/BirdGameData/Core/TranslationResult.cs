/*
 * Outcomes of a translation lookup, with Success as the default zero value.
 */
namespace BirdGameData.Core;

public enum TranslationResult
{
    Success,
    NoSlug,
    NoTranslationForLocale,
    Unknown,
}
