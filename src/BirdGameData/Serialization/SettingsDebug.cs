/*
 * A debug flag for telemetry logging, off by default, exposed and serialized under one key.
 */
using Newtonsoft.Json;
using WelteVikGodot.Core;

namespace BirdGameData.Serialization;

public class SettingsDebug : WelteVikDebugger
{
    [DebugValue("logtelemetry")]
    [JsonProperty("logtelemetry")]
    public bool LogTelemetry { get; set; } = false;
}
