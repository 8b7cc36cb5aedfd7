/*
 * Identifies achievements by fixed unsigned 32-bit values, with None as zero. The values follow no
 * sequence, so a new entry cannot be numbered by counting on from the last. Existing values should
 * stay as they are, or anything stored by number will stop matching its name.
 */
namespace WelteVik.Generated
{
    public enum AchievementEnum : uint
    {
        None = 0u,
        AllBinocularUpgrades = 2236639305u,
        AllCameraUpgrades = 2710408913u,
        AllPointsOfInterest = 1968420324u,
        EquipAllCosmetics = 915274494u,
        FallDamage = 1427956114u,
        FeedBirds = 3660179500u,
        FirstStar = 1869803763u,
        GooseLakeAllPoses = 1098905647u,
        GooseLakeAllPoses3Stars = 2723040130u,
        GooseLakeAllShinies = 675806685u,
        GooseLakeOneBirdEachBiome = 1185110480u,
        GooseLakeOneOfEachBird = 495896994u,
        PictureOfAFriend = 508379466u,
        PlayWithFriend = 2486499531u,
        PrettyMeta = 3628429022u,
        SavePhoto = 3041034567u,
        SpamPhotos = 1451312997u,
        SpamWhistle = 3229376517u,
        TwoBirdsOppositeSex = 3229477897u,
        TwoBirdsSameSpecies = 1399543896u,
    }
}
