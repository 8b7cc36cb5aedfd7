/*
 * Kinds of score entries, from header and normal lines to totals, guidebook stars and shinies.
 */
namespace BirdGameData.Serialization
{
    public enum ScoreEntryType
    {
        Header = 0,
        Normal = 1,
        NoScore = 2,
        Total = 3,
        GuidebookStar = 4,
        Shiny = 5
    }
}
