/*
 * Three floats, stored in JSON under the keys x, y and z.
 */
using Newtonsoft.Json;

namespace WelteVikCore.Core;

public record struct SerializedVector3(
    [property: JsonProperty("x")] float X,
    [property: JsonProperty("y")] float Y,
    [property: JsonProperty("z")] float Z);
