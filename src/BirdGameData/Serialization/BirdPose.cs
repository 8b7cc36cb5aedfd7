/*
 * Holds a pose relative to the camera, serialized under snake_case Newtonsoft names, and scores
 * how readable the pose is.
 */
namespace BirdGameData.Serialization;

using Newtonsoft.Json;
using System.Text.Json.Serialization;

public readonly record struct BirdPose(
[property: JsonProperty("body_direction")] BirdPoseType BodyDirection,
[property: JsonProperty("head_direction")] BirdPoseType HeadDirection,
[property: JsonProperty("head_angle")] float HeadAngleDegrees,
[property: JsonProperty("body_tilt")] float BodyTiltDegrees)
{
    public override string ToString()
    {
        return $"{BodyDirection} {HeadDirection} angle:{HeadAngleDegrees:F1} tilt: {BodyTiltDegrees}";
    }
    /// <summary>
    /// Returns 1 when the body and head point the same way, 0.8 when only the head faces Towards,
    /// and 0.5 otherwise.
    /// </summary>
    public float GetPoseRating()
    {
        if (IsFullyFacingOneWay())
        {
            return 1;
        }
        else if (HeadDirection == BirdPoseType.Towards)
        {
            return .8f;
        }//this is considered the base state
        else return .5f;
    }
    public bool IsFullyFacingOneWay()
    {
        return BodyDirection == HeadDirection;
    }
}
