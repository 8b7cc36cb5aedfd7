namespace WelteVikCore.Telemetry;

/// <summary>
/// Base of every telemetry event; each event type carries a SerializedTypeId.
/// </summary>
public abstract class TelemetryEvent
{
}
