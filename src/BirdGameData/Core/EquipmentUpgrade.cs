/*
 * Describes one purchasable equipment upgrade as a config record read from JSON. It records
 * whether the upgrade can be bought again and up to what level, which other upgrade it depends on,
 * and its category, price and localized name and description. Upgrades compare by SortOrder alone,
 * so sorting a list of them follows that field.
 */
#nullable enable
using System;
using JetBrains.Annotations;
using Newtonsoft.Json;
using WelteVik.Generated;
using WelteVikCore.Configuration;

namespace BirdGameData.Core;

[SerializedTypeId("EquipmentUpgrade")]
[UsedImplicitly]
public class EquipmentUpgrade : Config, IComparable<EquipmentUpgrade>
{
    [JsonProperty("is_repeatable")]
    public bool CanLevelUp { get; init; }

    [JsonProperty("dependency")]
    public EquipmentUpgradeEnum Dependency { get; init; } = EquipmentUpgradeEnum.None;
    
    [JsonProperty("sort_order")]
    public int SortOrder { get; init; }

    /// <summary>
    /// The max level of the upgrade, 1 if max level is not applicable
    /// </summary>
    [JsonProperty("repeat_count")]
    public int MaxLevel { get; init; } = 1;

    /// <summary>
    /// The price when unlocking the upgrade
    /// </summary>
    [JsonProperty("price")]
    public UpgradePrice Price { get; init; } = new(1000.0f, 1.5f);

    [JsonProperty("category")]
    public EquipmentUpgradeCategoryEnum Category { get; init; } = EquipmentUpgradeCategoryEnum.None;

    [JsonProperty("upgrade_name")]
    public LocalizedStringReference UpgradeNameLocalized { get; set; }
    
    [JsonProperty("upgrade_description")]
    public LocalizedStringReference UpgradeDescriptionLocalized { get; set; }
    
    public int CompareTo(EquipmentUpgrade? other)
    {
        // An instance compares equal to itself without reading SortOrder, and any instance sorts
        // after null.
        if (ReferenceEquals(this, other)) return 0;
        if (other is null) return 1;
        return SortOrder.CompareTo(other.SortOrder);
    }
}
