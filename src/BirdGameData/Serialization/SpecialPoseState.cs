/*
 * Enumerates special pose states by direction: left, right, sideways, towards or away, with None
 * as zero.
 */
using WelteVik.Generated;

namespace BirdGameData.Serialization
{
    public enum SpecialPoseState
    {
        None = 0,
        LeftAndRightOnly = 1,
        Sideways = 2,
        LeftOnly = 3,
        RightOnly = 4,
        TowardsOnly = 5,
        AwayOnly = 6,
    }
}
