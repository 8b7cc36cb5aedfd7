/*
 * Defines a kind of item as a config record read from JSON. It holds the item's 3D model scene,
 * whether it is consumed, the upgrade category and combinatoric config type it ties to, and its
 * price factor and sort order. It also sets its animations and how it sits in the hand and is
 * framed in thumbnails. An attribute names a custom editor scene for it.
 */
using Godot;
using JetBrains.Annotations;
using Newtonsoft.Json;
using WelteVikCore.Configuration;
using WelteVikGodot.Configuration;
using WelteVikCore.Core;
using WelteVik.Generated;
using BirdGameData.Serialization;

namespace BirdGameData.Core;

[SerializedTypeId("ItemType")]
[CustomEditor("res://Scenes/ConfigEditor/ItemPreviewEditor.tscn")]
[UsedImplicitly]
public class ItemType : Config
{
    [JsonProperty("model_scene")]
    public PackedSceneReferenceTyped<Node3D> ModelScene { get; set; } = new();

    [JsonProperty("is_consumable")]
    public bool IsConsumable { get; init; }

    [JsonProperty("upgrade_category")]
    public EquipmentUpgradeCategoryEnum UpgradeCategory { get; init; }
    
    [JsonProperty("combinatoric_config_type")]
    public ConfigTypeEnum CombinatoricConfigType { get; init; }

    [JsonProperty("price_factor")]
    public int PriceFactor { get; set; }
    
    [JsonProperty("name_template")]
    public LocalizedStringReference NameTemplate { get; set; }

    [JsonProperty("thumbnail_scale")]
    public float ThumbnailScale { get; set; } = 1;

    /// <summary>
    /// Unless the JSON overrides it, thumbnails are rotated by -20, 135 and 0 degrees.
    /// </summary>
    [JsonProperty("thumbnail_swivel_angles")]
    public SerializedVector3 ThumbnailSwivelAnglesDegrees { get; set; } = new(-20, 135, 0);

    [JsonProperty("sort_order")]
    public int SortOrder { get; set; }

    /// <summary>
    /// EquipAnimation and UseAnimation are public fields, not properties, and Newtonsoft still
    /// serializes them through their JsonProperty attributes.
    /// </summary>
    [JsonProperty("equip_animation")]
    public ItemEquipAnimation EquipAnimation;

    [JsonProperty("use_animation")]
    public ItemUseAnimation UseAnimation;

    [JsonProperty("offset_in_hand")]
    public SerializedVector3 OffsetInHand { get; set; }

    [JsonProperty("thumbnail_position_offset")]
    public SerializedVector3 ThumbnailPositionOffset { get; set; }
}
