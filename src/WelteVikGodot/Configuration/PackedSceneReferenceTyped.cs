using Newtonsoft.Json;

namespace WelteVikGodot.Configuration;

/// <summary>
/// The path of a scene whose root node is a T, as configs store it.
/// </summary>
public class PackedSceneReferenceTyped<T> where T : class
{
    [JsonProperty("path")]
    public string Path { get; set; } = string.Empty;
}
