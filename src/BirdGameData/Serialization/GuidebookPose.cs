/*
 * Lists the guidebook poses, with zero reserved for an unknown pose.
 */
namespace BirdGameData.Serialization
{
    public enum GuidebookPose
    {
        Unknown = 0,
        PerchedSideView = 1,
        PerchFrontView = 2,
        InFlight = 3,
        PerchBehindView = 4
    }
}
