/*
 * Config type that gives a perch point its hangout animation and can describe itself as a perch
 * point descriptor built from its uid.
 */
using Godot;
using Newtonsoft.Json;
using WelteVik.Generated;
using WelteVikCore.Configuration;
using WelteVikGodot.Configuration;

namespace BirdGameData.Core;

[SerializedTypeId(nameof(PerchPointType))]
public class PerchPointType : Config
{
    [JsonProperty("animation_type")]
    public BirdHangoutAnimation AnimationType { get; set; }

    public PerchPointDescriptor Descriptor()
    {
        return new PerchPointDescriptor(PerchPointDescriptorType.PerchPointTypeResource, Uid());
    }
}
