/*
 * Config types for localization, each stored under its own type id; only LocalizationRootTable
 * holds data.
 */
using Newtonsoft.Json;
using WelteVik.Generated;

namespace WelteVikCore.Configuration;

[SerializedTypeId("Locale")]
public class Locale : Config
{
}

[SerializedTypeId("LocalizationIdTable")]
public class LocalizationIdTable : Config
{
}

/// <summary>
/// The texts of every localization key, by locale.
/// </summary>
[SerializedTypeId("LocalizationRootTable")]
public class LocalizationRootTable : Config
{
    /// <summary>
    /// Stays an empty map when the JSON has no "texts" key.
    /// </summary>
    [JsonProperty("texts")]
    public Dictionary<LocalizationTableIds, Dictionary<LocaleEnum, string>> Texts { get; init; } = new();
}

[SerializedTypeId("UnknownConfig")]
public class UnknownConfig : Config
{
}
