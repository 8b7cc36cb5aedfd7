/*
 * Identifies a guidebook entry by bird species and pose. It serializes to JSON under "bird" and
 * "pose", and also round-trips through a compact "species:pose" string. Serialized writes both
 * enums as numbers, and FromSerialized parses that form back, logging and returning null when it
 * cannot.
 */
using Newtonsoft.Json;
using WelteVik.Generated;
using WelteVikGodot.Core;
using System;

namespace BirdGameData.Serialization
{
    /// <summary>
    /// The key that can identify an entry in the guidebook.
    /// </summary>
    public readonly record struct GuidebookKey(
        [property: JsonProperty("bird")]
        BirdSpeciesEnum Species,
        [property: JsonProperty("pose")]
        GuidebookPose Pose
    )
    {
        public string Serialized()
        {
            // Writes the numeric enum values, so species 3 with pose 1 gives "3:1".
            return $"{(uint)Species}:{(int)Pose}";
        }

        public static GuidebookKey? FromSerialized(string content)
        {
            var ss = content.Split(":");
            // Needs at least two parts, and anything after the second colon is ignored, so "3:1:9"
            // still parses as species 3 and pose 1.
            if (ss.Length > 1 &&
                long.TryParse(ss[0], out var s) &&
                int.TryParse(ss[1], out var p))
            {
                return new GuidebookKey((BirdSpeciesEnum)(uint)s, (GuidebookPose)p);
            }
            else
            {
                LocalClient.Print($"Failed to deserialize {content} as a GuidebookKey");
                return null;
            }
        }
    }
}
