/*
 * Eight hangout animation kinds, from sitting still to eating seeds.
 */
namespace BirdGameData.Core;

public enum BirdHangoutAnimation
{
    DanceSittingStill, Hop, Hover, PeckWood, Waddle, Swim, FlySoarAlongPath, EatSeeds
}
