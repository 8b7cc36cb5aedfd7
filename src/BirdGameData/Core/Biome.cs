/*
 * Holds one biome's config, read from JSON under the listed keys: a localized name, texture and
 * sound resource references, two colors and a footstep sound choice. The warp totem material is
 * built from the totem texture on first access and then reused. Biomes sort by their translated
 * names.
 */
using Godot;
using Newtonsoft.Json;
using WelteVik.Generated;
using WelteVikCore.Configuration;
using WelteVikGodot.Configuration;
using WelteVikGodot.Core.Serialization;
using System;

namespace BirdGameData.Core;

[SerializedTypeId("Biome")]
public class Biome : Config, IComparable<Biome>
{
    [JsonProperty("name")]
    public LocalizedStringReference BiomeNameLocalized { get; set; }

    /// <summary>
    /// The resource references start as empty instances, so a JSON object that lacks one of these
    /// keys still leaves a non-null reference.
    /// </summary>
    [JsonProperty("icon")]
    public ResourceReference<Texture2D> Icon { get; set; } = new ResourceReference<Texture2D>();

    [JsonProperty("map")]
    public ResourceReference<Texture2D> MapTexture { get; set; } = new ResourceReference<Texture2D>();

    [JsonProperty("environmental_sound")]
    public ResourceReference<AudioStream> EnvironmentalSound { get; set; } = new ResourceReference<AudioStream>();

    [JsonProperty("water_environmental_sound")]
    public ResourceReference<AudioStream> WaterEnvironmentalSound { get; set; } = new ResourceReference<AudioStream>();

    [JsonProperty("shop_roof_texture")]
    public ResourceReference<Texture2D> ShopRoofTexture { get; set; } = new ResourceReference<Texture2D>();

    [JsonProperty("totem_texture")]
    public ResourceReference<Texture2D> TotemTexture { get; set; } = new ResourceReference<Texture2D>();

    [JsonProperty("primary_color")]
    public SerializedColorRgb PrimaryColor { get; set; }

    [JsonProperty("secondary_color")]
    public SerializedColorRgb SecondaryColor { get; set; }

    [JsonProperty("footstep_sounds")]
    public FootstepSoundsEnum FootstepSounds;

    /// <summary>
    /// This stays null until WarpTotemMaterial is first read.
    /// </summary>
    private Material _totemMaterial;

    /// <summary>
    /// The material is not serialized. Once built, it is reused, so later changes to TotemTexture
    /// do not reach it.
    /// </summary>
    [JsonIgnore]
    public Material WarpTotemMaterial
    {
        get
        {
            if (_totemMaterial == null)
            {
                var totemMaterial = new StandardMaterial3D();
                // If the reference yields null, MissingTexture is used instead.
                totemMaterial.AlbedoTexture = TotemTexture.CachedResource.GetOrLoadOrNull()
                    ?? BirdGameData.Serialization.SerializationConstants.MissingTexture;
                _totemMaterial = totemMaterial;
            }
            return _totemMaterial;
        }
    }

    /// <summary>
    /// The same instance compares as 0, and a null other sorts before this. Otherwise the order is
    /// an ordinal comparison of the current-locale names, so it is case-sensitive: "Zebra" sorts
    /// before "apple" because 'Z' (90) is below 'a' (97).
    /// </summary>
    public int CompareTo(Biome other)
    {
        if (ReferenceEquals(this, other))
        {
            return 0;
        }

        if (ReferenceEquals(other, null))
        {
            return 1;
        }

        return string.Compare(BiomeNameLocalized.TranslatedWithFallbackLocale(), other.BiomeNameLocalized.TranslatedWithFallbackLocale(), StringComparison.Ordinal);
    }
}
