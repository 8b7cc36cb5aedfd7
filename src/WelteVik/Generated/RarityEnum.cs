/*
 * Names rarity tiers as unsigned 32-bit values.
 */
using System;
using System.Collections.Frozen;

namespace WelteVik.Generated
{
    // Enums.

    public enum RarityEnum : UInt32
    {
        /// <summary>
        /// Numbers don't follow tier order: N1Common (2346948767) exceeds N4Epic (619254682), so
        /// numeric comparison won't rank rarity.
        /// </summary>
        N1Common = 2346948767U,
        N2Uncommon = 2418968707U,
        N3Rare = 1803097666U,
        N4Epic = 619254682U,
        None = 0U,
    }
}
