namespace WelteVikCore.Core;

/// <summary>
/// Deterministic random numbers: each one is a hash (noise) of the seed and a running position, so
/// the same seed always gives the same sequence.
/// </summary>
public class NoiseBasedRng(int seed)
{
    private uint _position;

    private uint NextUInt()
    {
        // SplitMix64 finalizer over the seed and the position.
        var x = ((ulong)(uint)seed << 32 | _position++) + 0x9E3779B97F4A7C15UL;
        x = (x ^ (x >> 30)) * 0xBF58476D1CE4E5B9UL;
        x = (x ^ (x >> 27)) * 0x94D049BB133111EBUL;
        return (uint)((x ^ (x >> 31)) >> 32);
    }

    /// <summary>
    /// In [0, 1), with the 24 bits that a float holds exactly.
    /// </summary>
    private float NextUnitFloat() => (NextUInt() >> 8) / 16777216f;

    private int NextIndex(int count) => (int)(NextUInt() % (uint)count);

    /// <summary>
    /// In [min, max).
    /// </summary>
    public float NextFloat(float min, float max) => min + (max - min) * NextUnitFloat();

    /// <summary>
    /// In [0, 2π).
    /// </summary>
    public float NextRadian() => NextUnitFloat() * 2f * MathF.PI;

    /// <summary>
    /// Fisher-Yates, in place.
    /// </summary>
    public void Shuffle<T>(IList<T> list)
    {
        for (var i = list.Count - 1; i > 0; i--)
        {
            var j = NextIndex(i + 1);
            (list[i], list[j]) = (list[j], list[i]);
        }
    }

    public T GetRandomElementOrDefault<T>(T[] array)
    {
        return array.Length == 0 ? default : array[NextIndex(array.Length)];
    }
}
