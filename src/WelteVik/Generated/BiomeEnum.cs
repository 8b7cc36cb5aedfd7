/*
 * Identifies biomes by fixed unsigned 32-bit values, with None as zero. The values are unordered,
 * so comparing biomes by size means nothing; only equality does.
 */
namespace WelteVik.Generated
{
    public enum BiomeEnum : uint
    {
        None = 0u,
        Blossom = 1190344053u,
        Bluff = 3040353861u,
        Cave = 1197164700u,
        Debug = 3814037865u,
        Demo = 1759474129u,
        DemoUpper = 3290584003u,
        Desert = 511965759u,
        Fall = 2333426325u,
        Grasslands = 3019006319u,
        Marsh = 3330238353u,
        Rainforest = 3895419357u,
        Snow = 3808529725u,
        Woodland = 687956942u,
    }
}
