/*
 * Two idle animation choices: do nothing, or the woodcock dance.
 */
namespace BirdGameData.Core;

public enum BirdIdleAnimationType
{
    DoNothing, WoodcockDance
}
