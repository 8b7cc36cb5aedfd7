/*
 * Records unlocked biomes as a JSON-serialized set, so marking a biome twice keeps one entry.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using WelteVik.Generated;

namespace BirdGameData.Serialization;

public class SerializedProgression
{
    [JsonProperty("unlocked_biomes")]
    private HashSet<BiomeEnum> _unlockedBiomes = new HashSet<BiomeEnum>();

    public void MarkBiomeUnlocked(BiomeEnum biomeEnum)
    {
        _unlockedBiomes.Add(biomeEnum);
    }

    /// <summary>
    /// Returns the stored set itself, not a copy.
    /// </summary>
    public IEnumerable<BiomeEnum> UnlockedBiomes()
    {
        return _unlockedBiomes;
    }


	public void DebugClear()
	{
		_unlockedBiomes.Clear();
	}
}
