/*
 * Picks footstep audio for walking or sprinting from two lists of resource references read from
 * config. PreloadStep loads every referenced stream ahead of use. GetSound then draws from a
 * shuffled cache for each list, handing out each loaded stream once before the cache is refilled
 * and reshuffled.
 */
using System.Collections.Generic;
using Godot;
using JetBrains.Annotations;
using Newtonsoft.Json;
using WelteVikCore.Configuration;
using WelteVikCore.Core;
using WelteVikGodot.Configuration;

namespace BirdGameData.Core;

[SerializedTypeId("FootstepSounds")]
[PublicAPI]
public class FootstepSounds : Config, IHasPreloadStep
{
    /// <summary>
    /// A random instance that is continuous over the game duration but not serialized.
    /// </summary>
    private static readonly NoiseBasedRng _localRandom = new(0);

    /// <summary>
    /// Each cache holds the streams not yet played in the current shuffle, and an empty cache is
    /// refilled on the next request.
    /// </summary>
    private readonly List<AudioStream> _runCache = [];
    private readonly List<AudioStream> _walkCache = [];

    [JsonProperty("walk_sounds")]
    public ResourceReference<AudioStream>[] WalkSounds { get; set; } = [];

    [JsonProperty("run_sounds")]
    public ResourceReference<AudioStream>[] RunSounds { get; set; } = [];

    public void PreloadStep()
    {
        foreach (var reference in WalkSounds)
            reference.CachedResource.GetOrLoad();

        foreach (var reference in RunSounds)
            reference.CachedResource.GetOrLoad();
    }

    public AudioStream GetSound(bool isSprinting)
    {
        if (isSprinting)
            return GetRandomItem(_runCache, RunSounds);
        return GetRandomItem(_walkCache, WalkSounds);
    }

    private AudioStream GetRandomItem(List<AudioStream> cache, ResourceReference<AudioStream>[] sounds)
    {
        if (cache.Count == 0)
        {
            foreach (var s in sounds)
            {
                // References that fail to load are skipped, so a cache can be shorter than its
                // array.
                var audioStream = s.CachedResource.GetOrLoadOrNull();
                if (audioStream != null)
                    cache.Add(audioStream);
            }

            _localRandom.Shuffle(cache);
        }

        // Taking the last element keeps removal cheap. If nothing loaded, i is -1, null is
        // returned, and the refill is tried again on the next call.
        var i = cache.Count - 1;
        if (!cache.IsValidIndex(i))
            return null;
        var result = cache[i];
        cache.RemoveAt(i);
        return result;
    }
}
