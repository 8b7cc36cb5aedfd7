using Newtonsoft.Json;

namespace WelteVikCore.Core;

/// <summary>
/// The app's version as sent with app_started.
/// </summary>
public class WelteVikVersion
{
    [JsonProperty("major")]
    public int Major;

    [JsonProperty("minor")]
    public int Minor;

    [JsonProperty("patch")]
    public int Patch;
}
