/*
 * Describes one playable level as a config record read from JSON. It holds the level's localized
 * name, progression config and scene, the biomes it contains and the biome play starts in, and a
 * map texture. It also names several achievements for level goals and sets a cap on the bird
 * population.
 */
using System;
using BirdGameData.Serialization;
using Godot;
using JetBrains.Annotations;
using Newtonsoft.Json;
using WelteVik.Generated;
using WelteVikCore.Configuration;
using WelteVikGodot.Configuration;

namespace BirdGameData.Core;

[SerializedTypeId("Level")]
[UsedImplicitly]
public class Level : Config
{
    [JsonProperty("name")]
    public LocalizedStringReference LocalizedName { get; init; }

    [JsonProperty("progression")]
    public ProgressionConfigEnum Progression { get; init; }

    [JsonProperty("scene")]
    public PackedSceneReferenceTyped<Node3D> Scene { get; init; } = new();

    /// <summary>
    /// This defaults to an empty array, so a level whose JSON lacks the key has no biomes rather
    /// than null.
    /// </summary>
    [JsonProperty("biomes")]
    public BiomeEnum[] Biomes { get; init; } = Array.Empty<BiomeEnum>();
    
    [JsonProperty("starting_biome")]
    public BiomeEnum StartingBiome { get; set; }

    [JsonProperty("map")]
    public ResourceReference<Texture2D> MapTexture { get; set; } = new();
    
    [JsonProperty("at_least_one_bird_achievement")]
    public AchievementEnum AtLeastOneBirdAchievement { get; set; }
    
    [JsonProperty("all_poses_achievement")]
    public AchievementEnum AllPosesAchievement { get; set; }
    
    [JsonProperty("all_3_star_achievement")]
    public AchievementEnum All3StarsAchievement { get; set; }
    
    [JsonProperty("all_shinies_achievement")]
    public AchievementEnum AllShiniesAchievement { get; set; }
    
    [JsonProperty("one_photo_per_biome_achievement")]
    public AchievementEnum OnePhotoPerBiomeAchievement { get; set; }
    
    [JsonProperty("all_points_of_interest")]
    public AchievementEnum AllPointsOfInterestAchievement { get; set; }

    /// <summary>
    /// This is 60 when the JSON has no bird_population_cap key.
    /// </summary>
    [JsonProperty("bird_population_cap")]
    public int BirdPopulationCap { get; set; } = 60;
}
