/*
 * An RGB color kept in JSON under the lower-case keys r, g and b.
 */
using Newtonsoft.Json;

namespace WelteVikGodot.Core.Serialization;

public record struct SerializedColorRgb(
    [property: JsonProperty("r")] float R,
    [property: JsonProperty("g")] float G,
    [property: JsonProperty("b")] float B);
