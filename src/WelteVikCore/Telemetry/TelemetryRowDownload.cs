using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using WelteVikCore.Configuration;

namespace WelteVikCore.Telemetry;

/// <summary>
/// One telemetry row as downloaded: who sent it, when, and the event's type id and JSON payload.
/// </summary>
public class TelemetryRowDownload
{
    private static readonly Dictionary<string, Type> EventTypes = SerializedTypeIdAttribute.FindTypes<TelemetryEvent>();

    [JsonProperty("player_id")]
    public string PlayerId { get; init; } = string.Empty;

    [JsonProperty("session_id")]
    public string SessionId { get; init; } = string.Empty;

    [JsonProperty("branch")]
    public string Branch { get; init; } = string.Empty;

    [JsonProperty("created_at")]
    public DateTime CreatedAtTimeStamp { get; init; }

    [JsonProperty("event_type")]
    public string EventType { get; init; } = string.Empty;

    [JsonProperty("payload")]
    public JToken Payload { get; init; }

    /// <summary>
    /// The event read from the payload; null when the type id is unknown or the payload does not
    /// parse as that event.
    /// </summary>
    public TelemetryEvent ReadPayload()
    {
        if (Payload == null || !EventTypes.TryGetValue(EventType, out var type))
        {
            return null;
        }

        try
        {
            return (TelemetryEvent)Payload.ToObject(type);
        }
        catch (JsonException)
        {
            return null;
        }
    }
}
