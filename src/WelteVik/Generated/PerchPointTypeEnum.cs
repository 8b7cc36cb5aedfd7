/*
 * Names perch point kinds as unsigned 32-bit values; members are listed alphabetically, not by
 * value.
 */
using System;
using System.Collections.Frozen;

namespace WelteVik.Generated
{
    // Enums.

    public enum PerchPointTypeEnum : UInt32
    {
        BirdOfPrayHighPoint = 3526737011U,
        Bush = 495710309U,
        HopOnGround = 1069283163U,
        HoverWithinVolume = 1374926051U,
        /// <summary>
        /// Zero, so an unset field or default(PerchPointTypeEnum) reads as None.
        /// </summary>
        None = 0U,
        Player = 4191031092U,
        Soaring = 1164864526U,
        Tree = 1116200663U,
        Trunk = 2512811099U,
        WaddleOnGround = 2192262794U,
        Water = 1424542570U,
    }
}
