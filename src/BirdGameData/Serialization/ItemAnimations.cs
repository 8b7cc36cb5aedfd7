/*
 * Names the animations an item plays when used and when equipped; both enums are marked
 * serializable.
 */
using System;

namespace BirdGameData.Serialization
{
    [Serializable]
    public enum ItemUseAnimation
    {
        None,
        TiltForward,
        BringToMouth,
    }

    [Serializable]
    public enum ItemEquipAnimation
    {
        Basic,
        CoolFlip,
    }
}
