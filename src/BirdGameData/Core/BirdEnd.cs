/*
 * Four named points on a bird: head, foot, center and right.
 */
namespace BirdGameData.Core;

public enum BirdEnd
{
    Head, Foot, Center, Right
}
