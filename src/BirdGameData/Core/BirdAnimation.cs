/*
 * Four bird animation names: ground idle, flapping, soaring and sideways.
 */
namespace BirdGameData.Core;

public enum BirdAnimation
{
    IdleGround, Flapping, Soar, Sideways
}
