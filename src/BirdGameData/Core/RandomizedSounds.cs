/*
 * Holds a set of audio stream references and returns a random one on request. The preload step
 * loads each of them into its cache ahead of use.
 */
using Godot;
using Newtonsoft.Json;
using WelteVik.Generated;
using WelteVikCore.Configuration;
using WelteVikCore.Core;
using WelteVikGodot.Configuration;

namespace BirdGameData.Core;

[SerializedTypeId(nameof(RandomizedSounds))]
public class RandomizedSounds : Config, IHasPreloadStep
{
    /// <summary>
    /// Static and seeded with 0, so every instance shares this one generator.
    /// </summary>
    private static readonly NoiseBasedRng _localRandom = new (0);

    public ResourceReference<AudioStream> GetSound()
    {
        return _localRandom.GetRandomElementOrDefault(Sounds);
    }

    public void PreloadStep()
    {
        foreach (var sound in Sounds)
        {
            _ = sound.CachedResource.GetOrLoad();
        }
    }

    [JsonProperty("sounds")]
    public ResourceReference<AudioStream>[] Sounds { get; set; } = [];
}
