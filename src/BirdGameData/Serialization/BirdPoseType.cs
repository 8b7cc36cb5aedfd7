/*
 * Five bird pose directions: left, towards, right, away and above.
 */
namespace BirdGameData.Serialization;

public enum BirdPoseType
{
    Left,Towards,Right,Away,Above
}
