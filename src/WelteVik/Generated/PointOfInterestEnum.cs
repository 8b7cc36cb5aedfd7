/*
 * Names points of interest as fixed, non-sequential unsigned 32-bit values; casting an unlisted
 * number to this type gives an unnamed value, not an error.
 */
using System;
using System.Collections.Frozen;

namespace WelteVik.Generated
{
    // Enums.

    public enum PointOfInterestEnum : UInt32
    {
        BingBongCave = 3063152928U,
        BluffsBirdStatue = 3547966568U,
        Crewmate = 2421564705U,
        FallBirdStatue = 1182679034U,
        Hexagon = 3144847050U,
        MarshCavePaintings = 918677537U,
        Moyai = 2073878972U,
        None = 0U,
        Obelisk = 1170594710U,
        SleddingGame = 2345641228U,
        SnowBirdStatue = 1055533405U,
    }
}
