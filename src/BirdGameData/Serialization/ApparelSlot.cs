/*
 * Apparel slots with explicit numbers; None is 0, the default value.
 */
namespace BirdGameData.Serialization;

public enum ApparelSlot
{
    None = 0,Hat = 1,Shirt = 2,Accessory = 3,Camera=4,Binoculars=5
}
