/*
 * Converts a stored bird facing (a body angle, a head offset from it, and a head tilt) into a
 * BirdPose that depends on where the camera is. CalculatePose flattens the camera and the bird
 * onto the XZ plane. For the sideways state it first moves the body onto the camera's side axis.
 * It then classifies the body and the head separately with GetPoseFromDirection. FromRandom builds
 * a facing from a NoiseBasedRng.
 */
using Godot;
using Newtonsoft.Json;
using WelteVikCore.Core;
using WelteVikCore.Serialization;

namespace BirdGameData.Serialization;

public readonly record struct BirdDirection(float RawBodyDirectionAngleDegrees,
float HeadRelativeDirection,
float HeadTiltDegrees)
{
    /// <summary>
    /// Vector2.FromAngle reads its argument as radians, so the body angle and the head offset are
    /// used as radians despite their names; only the two tilts are degrees.
    /// </summary>
    public BirdPose CalculatePose(Camera3D camera3D, Vector3 myPosition3D, SpecialPoseState specialPoseState, float bodyTilt, bool shouldFaceMovementDirection)
    {
        float headTilt = HeadTiltDegrees;
        float headRelativeDirection = HeadRelativeDirection;
        Vector2 cameraPosition = new Vector2(camera3D.GlobalPosition.X,
            camera3D.GlobalPosition.Z);
        Vector2 myPosition = new Vector2(myPosition3D.X, myPosition3D.Z);

        // This is the camera-to-bird direction on the ground plane, so height never changes the
        // classification.
        Vector2 normalizedDisplacement = (myPosition - cameraPosition).Normalized();

        float bodyTiltOffsetDegrees = 0;
        float rawBodyDirectionAngleDegrees = RawBodyDirectionAngleDegrees;

        // In the sideways state the body turns to whichever of the camera's right or left axis is
        // closer to its stored facing, and it leans 45 degrees, with the sign set by that side.
        if (specialPoseState == SpecialPoseState.Sideways)
        {
            Vector3 cameraRightDirection3 = camera3D.GlobalBasis.X;
            Vector2 cameraRightDirection = new(cameraRightDirection3.X, cameraRightDirection3.Z);
            cameraRightDirection = cameraRightDirection.Normalized();
            Vector2 directionVector = Vector2.FromAngle(rawBodyDirectionAngleDegrees);
            var dot = cameraRightDirection.Dot(directionVector);
            headTilt += 45;
            if (dot > 0)
            {
                //looking the same way
                bodyTiltOffsetDegrees = -45;
                rawBodyDirectionAngleDegrees = cameraRightDirection.Angle();
            }
            else
            {
                bodyTiltOffsetDegrees = 45;
                rawBodyDirectionAngleDegrees = (-cameraRightDirection).Angle();
            }
        }
        // When the bird faces its movement direction, the head is pointed straight along the body.
        if (shouldFaceMovementDirection)
        {
            headRelativeDirection = 0;
        }
        // LeftAndRightOnly always limits the body to Left or Right, but it limits the head only
        // when the bird also faces its movement direction.
        var bodyPoseType = GetPoseFromDirection(rawBodyDirectionAngleDegrees, normalizedDisplacement, specialPoseState == SpecialPoseState.LeftAndRightOnly);
        var headPoseType = GetPoseFromDirection(rawBodyDirectionAngleDegrees + headRelativeDirection, normalizedDisplacement, specialPoseState == SpecialPoseState.LeftAndRightOnly && shouldFaceMovementDirection);
        return new BirdPose(bodyPoseType, headPoseType, headTilt, bodyTilt + bodyTiltOffsetDegrees);
    }
    private static BirdPoseType GetPoseFromDirection(float direction, Vector2 normalizedDisplacement, bool isLeftAndRight)
    {
        var directionVector = Vector2.FromAngle(direction);
        var dot = normalizedDisplacement.Dot(directionVector);

        BirdPoseType toReturn;
        if (dot > 0)
        {
            toReturn = BirdPoseType.Towards;
        }
        else
        {
            toReturn = BirdPoseType.Away;
        }
        // The bird is given a side pose when its facing is more than about 41 degrees off the
        // camera line. For example, a perpendicular facing gives a dot of 0 and becomes Left or
        // Right, while a dot of 0.9 keeps the Towards result.
        if (Mathf.Abs(dot) < .75 || isLeftAndRight)
        {
            // The facing turned a quarter turn; the sign of its dot with the displacement chooses
            // Right or Left.
            var normal = Vector2.FromAngle(direction + Mathf.Pi / 2);
            var dot2 = normalizedDisplacement.Dot(normal);
            if (dot2 > 0)
            {
                toReturn = BirdPoseType.Right;
            }
            else
            {
                toReturn = BirdPoseType.Left;
            }
        }
        return toReturn;
    }
    public static BirdDirection
      FromRandom(
      NoiseBasedRng noiseBasedRng)
    {
        float bodyDirection = noiseBasedRng.NextRadian();
        // Dividing by four keeps the head offset at a quarter of the random body angle's range.
        float headDirection = noiseBasedRng.NextRadian()
            / 4f;
        float headTilt = noiseBasedRng.NextFloat(-30, 30);
        return new(bodyDirection, headDirection, headTilt);
    }
}
