/*
 * Identifies an item by its type plus a config value, serialized as "sku_type" and "config_id". It
 * derives display strings and item properties from them. The all-default value counts as empty,
 * and the property helpers read the item type's data through ReadOrDefault.
 */
using Newtonsoft.Json;
using WelteVik.Generated;

namespace BirdGameData.Serialization
{
    public record struct ItemId(
        [property: JsonProperty("sku_type")]
        ItemTypeEnum ItemType,

        [property: JsonProperty("config_id")]
        AnyConfigEnum CombinatoricConfigId)
    {
        public static ItemId Empty { get; } = default;

        /// <summary>
        /// Compares every field with the default value, so an item is empty only when both its type
        /// and its config are zero values.
        /// </summary>
        [JsonIgnore]
        public bool IsEmpty => this == Empty;

        /// <summary>
        /// Get the thumbnail id associated with this item
        /// </summary>
        public string ThumbnailId()
        {
            // Unlike ToString, keeps the config name even when it is None, so a thumbnail id
            // always has two parts joined by an underscore.
            return $"{ItemType}_{CombinatoricConfigId}";
        }

        public override string ToString()
        {
            // Leaves out a None config, so a plain item prints as just its type name.
            if (CombinatoricConfigId == AnyConfigEnum.None) {
                return ItemType.ToString();
            }
            return $"{ItemType} {CombinatoricConfigId}";
        }

        public bool IsConsumable() => ItemType.ReadOrDefault().IsConsumable;

        /// <summary>
        /// Treats the item as upgradeable when reading its type's upgrade category returns non-null
        /// data.
        /// </summary>
        public bool CanBeUpgraded() => ItemType.ReadOrDefault().UpgradeCategory.Read() != null;

        public EquipmentUpgradeCategoryEnum UpgradeCategory() => ItemType.ReadOrDefault().UpgradeCategory;
    }
}
