/*
 * Names seed types SeedA through SeedJ as unsigned 32-bit values, plus None at zero.
 */
using System;
using System.Collections.Frozen;

namespace WelteVik.Generated
{
    // Enums.

    public enum SeedTypeEnum : UInt32
    {
        None = 0U,
        /// <summary>
        /// Letter order is not numeric order: SeedB is 2546266075 but SeedC is 1062309138.
        /// </summary>
        SeedA = 1164630461U,
        SeedB = 2546266075U,
        SeedC = 1062309138U,
        SeedD = 1561740297U,
        SeedE = 3617467718U,
        SeedF = 1385998792U,
        SeedG = 3040165115U,
        SeedH = 705875459U,
        SeedI = 229120594U,
        SeedJ = 3991515600U,
    }
}
