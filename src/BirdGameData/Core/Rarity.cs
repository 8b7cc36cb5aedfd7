/*
 * Rarity config with a localized name, a score value (default 5) and a per-pool count (default 1).
 * Rarities are ordered by score value.
 */
using System;
using Newtonsoft.Json;
using WelteVik.Generated;
using WelteVikCore.Configuration;
using WelteVikCore.Core;
using WelteVikCore.Serialization;

namespace BirdGameData.Core;

[SerializedTypeId(nameof(Rarity))]
public class Rarity : Config, IComparable<Rarity>
{
    [JsonProperty("name")]
    public LocalizedStringReference RarityNameLocalized { get; set; }

    [JsonProperty("score_value")]
    public int ScoreValue { get; init; } = 5;

    [JsonProperty("count_per_pool")]
    public int CountPerPool { get; init; } = 1;

    /// <summary>
    /// A null other sorts below this one, giving 1. Otherwise the score values decide, e.g. 5
    /// against 8 gives a negative result and equal scores give 0.
    /// </summary>
    public int CompareTo(Rarity other)
    {
        if (ReferenceEquals(this, other))
            return 0;
        if (other == null)
            return 1;

        return ScoreValue.CompareTo(other.ScoreValue);
    }
}
