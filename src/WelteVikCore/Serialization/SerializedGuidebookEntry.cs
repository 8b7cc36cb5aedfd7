using Newtonsoft.Json;

namespace WelteVikCore.Serialization;

/// <summary>
/// A guidebook entry as saved: the photo's file name and its stars.
/// </summary>
public readonly record struct SerializedGuidebookEntry(
    [property: JsonProperty("file_name")] string FileName,
    [property: JsonProperty("star_count")] int StarCount);
