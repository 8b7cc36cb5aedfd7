/*
 * Bird sex, with Unspecified first so that it is the default value.
 */
namespace BirdGameData.Core;

public enum BirdSex
{
    Unspecified,Male,Female
}
