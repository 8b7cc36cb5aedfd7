/*
 * Lists save file versions in rising numeric order, with zero meaning unknown.
 */
namespace BirdGameData.Serialization
{
    public enum SaveFileVersion
    {
        Unknown = 0,
        PrePlaytest1 = 1,
        Demo1 = 2,
        Demo2 = 3,
        FullGameLaunch = 4
    }
}
