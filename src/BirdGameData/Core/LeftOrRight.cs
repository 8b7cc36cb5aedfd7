/*
 * Two-valued side choice in which Left is the default zero value.
 */
namespace BirdGameData.Core;

public enum LeftOrRight
{
    Left,Right
}
