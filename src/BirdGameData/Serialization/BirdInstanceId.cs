using Newtonsoft.Json;

namespace BirdGameData.Serialization;

/// <summary>
/// Basically a unique id for a single bird
/// </summary>
public record struct BirdInstanceId(uint WorldSessionId, int BirdId)
{
    /// <summary>
    /// The JSON names are snake_case, and a bird id identifies a bird only together with its world
    /// session id.
    /// </summary>
    [JsonProperty("world_session_id")]
    public uint WorldSessionId { readonly get; set; } = WorldSessionId;

    [JsonProperty("bird_id")]
    public int BirdId { readonly get; set; } = BirdId;
}
