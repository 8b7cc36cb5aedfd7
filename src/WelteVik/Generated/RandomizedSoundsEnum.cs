/*
 * Names the randomized sound sets as unsigned 32-bit values, with None as zero.
 */
using System;
using System.Collections.Frozen;

namespace WelteVik.Generated
{
    // Enums.

    public enum RandomizedSoundsEnum : UInt32
    {
        FallTreeRustle = 2509156447U,
        None = 0U,
        TreeRustle = 1175349202U,
        WindHowl = 696702246U,
    }
}
