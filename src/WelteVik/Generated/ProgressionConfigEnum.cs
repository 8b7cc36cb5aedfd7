/*
 * Names the two progression configurations, plus None, which is zero.
 */
using System;
using System.Collections.Frozen;

namespace WelteVik.Generated
{
    // Enums.

    public enum ProgressionConfigEnum : UInt32
    {
        EmuIslandProgression = 4081911226U,
        GooseLakeProgression = 258742974U,
        None = 0U,
    }
}
