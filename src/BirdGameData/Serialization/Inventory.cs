/*
 * Holds the player's owned items, hotbar layout and equipment upgrades, all serialized as JSON.
 * Items are records found by ItemId: consumables carry a quantity, and a non-consumable is owned
 * when a record exists at all. Upgrades are records with a level index and an enabled flag, and
 * the upgrade level of InventoryIncreaseCapacity sets how many hotbar slots can be used. Most
 * mutations raise InventoryChanged afterwards. Static helpers list every possible item by
 * combining each configured item type with each config option of its combinatoric type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BirdGameData.Core;
using Newtonsoft.Json;
using WelteVik.Generated;
using WelteVikCore.Configuration;
using WelteVikCore.Core;
using WelteVikGodot.Core;

namespace BirdGameData.Serialization;

public class Inventory
{
    public const int MaxHotBarSize = 9;
    
    // default hotbar size
    public const int StartingHotbarSize = 4;

    [JsonProperty("has_initialized")]
    public bool HasBeenInitialized { get; set; } = false;
    
    /// <summary>
    /// Empty slots hold ItemId.Empty; the list can be shorter than CurrentHotbarSize until
    /// SetHotbarSlot pads it.
    /// </summary>
    [JsonProperty("hotbar")] private List<ItemId> _hotbarContent = new();

    /// <summary>
    /// At most one record per ItemId is expected, since lookups take only the first match;
    /// non-consumables are stored with Quantity 0.
    /// </summary>
    [JsonProperty("items")] private List<ItemRecord> _itemRecords = new();

    [JsonProperty("upgrades")] private List<UpgradeRecord> _upgradeRecords = new();

    /// <summary>
    /// With no capacity upgrade the level reads as 0, giving 4 slots; at level 2 it gives 6.
    /// </summary>
    public int CurrentHotbarSize => StartingHotbarSize + GetUpgradeLevel(EquipmentUpgradeEnum.InventoryIncreaseCapacity);

    /// <summary>
    /// Grants a camera and binoculars with no config and puts them in slots 0 and 1, both within
    /// the starting 4 slots.
    /// </summary>
    public void OnFirstLoad()
    {
        var defaultCamera = new ItemId(ItemTypeEnum.Camera, AnyConfigEnum.None);
        GrantItem(defaultCamera);
        SetHotbarSlot(0, defaultCamera);

        // and binoculars
        var defaultBinoculars = new ItemId(ItemTypeEnum.Binoculars, AnyConfigEnum.None);
        GrantItem(defaultBinoculars);
        SetHotbarSlot(1, defaultBinoculars);
    }

    private ItemRecord GetItemRecord(ItemId id)
    {
        // Returns null rather than throwing when no record matches.
        int index = GetItemRecordIndex(id);
        if (index != -1)
        {
            return _itemRecords[index];
        }

        return null;
    }

    private int GetItemRecordIndex(ItemId id)
    {
        return _itemRecords.FindIndex(a => a.ItemId == id);
    }

    /// <summary>
    /// Checks how many of an item the player has.
    /// Logs an error and returns 0 if the item is not an item type that can be consumed.
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public int GetConsumableQuantity(ItemId id)
    {
        // Only consumable types are counted; for others an error is logged and 0 returned, which
        // the callers below rely on.
        if (id.ItemType.ReadOrDefault().IsConsumable )
        {
            return GetItemRecord(id)?.Quantity ?? 0;
        }

        LocalClient.Error($"Attempted to get consumable count on an item that is not consumable: {id}");
        return 0;
    }

    public void GrantConsumable(ItemId id, int quantity)
    {
        // Read before the type check, so granting a non-consumable still logs the error from
        // GetConsumableQuantity but stores nothing.
        int newQuantity = GetConsumableQuantity(id) + quantity;

        if (id.ItemType.ReadOrDefault().IsConsumable)
        {
            SetQuantity(id, newQuantity);
        }
    }

    public void GrantItem(ItemId id)
    {
        // A consumable goes up by one; a non-consumable is added once with Quantity 0.
        if (id.ItemType.ReadOrDefault().IsConsumable)
        {
            GrantConsumable(id, 1);
        }
        else
        {
            if (GetItemRecord(id) != null)
            {
                // already has one
                return;
            }

            _itemRecords.Add(new ItemRecord(ItemId: id, Quantity: 0));

            InventoryChanged?.Invoke();
        }
    }

    public void DebugPrint()
    {
        foreach (var record in _itemRecords)
        {
            LocalClient.Print(record);
        }
    }

    public void SpendQuantity(ItemId id, int quantity)
    {
        // Clamped at zero: holding 3 and spending 5 leaves 0.
        int newQuantity = GetConsumableQuantity(id) - quantity;

        if (newQuantity < 0)
        {
            newQuantity = 0;
        }

        SetQuantity(id, newQuantity);
    }

    private void SetQuantity(ItemId id, int quantity)
    {
        int index = GetItemRecordIndex(id);
        if (index != -1)
        {
            // Records are replaced via a with-expression instead of mutated, keeping the list
            // position.
            _itemRecords[index] = _itemRecords[index] with { Quantity = quantity };
        }
        else
        {
            _itemRecords.Add(new ItemRecord(ItemId: id, Quantity: quantity));
        }

        InventoryChanged?.Invoke();
    }

    public event Action InventoryChanged;

    /// <summary>
    /// Pads the hotbar to the current size first, so slots unlocked by upgrades become writable. An
    /// index outside the size is ignored, yet the event is still raised.
    /// </summary>
    public void SetHotbarSlot(int slotIndex, ItemId id)
    {
        while (_hotbarContent.Count < CurrentHotbarSize)
        {
            _hotbarContent.Add(ItemId.Empty);
        }

        if (slotIndex >= 0 && slotIndex < CurrentHotbarSize)
        {
            // The item is cleared from any other slot first, so it sits in one slot at most.
            int existingIndex = _hotbarContent.IndexOf(id);
            if (existingIndex != -1)
            {
                ClearHotbarSlot(existingIndex);
            }

            _hotbarContent[slotIndex] = id;
        }

        InventoryChanged?.Invoke();
    }

    /// <summary>
    /// Returns null both for an index outside the list and for an empty slot.
    /// </summary>
    public ItemId? GetItemAtHotbarSlot(int slotIndex)
    {
        if (_hotbarContent.IsValidIndex(slotIndex) == false)
        {
            return null;
        }

        var itemAtIndex = _hotbarContent[slotIndex];
        if (itemAtIndex.IsEmpty)
        {
            return null;
        }

        return itemAtIndex;
    }

    private void ClearHotbarSlot(int slotIndex)
    {
        _hotbarContent[slotIndex] = ItemId.Empty;
    }

    public bool HasItem(ItemId itemId)
    {
        var item = GetItemRecord(itemId);
        if (item == null)
        {
            return false;
        }

        // Consumables count as held only with a positive quantity; a record at 0 means used up.
        if (itemId.IsConsumable())
        {
            return item.Quantity > 0;
        }

        return true;
    }

    public void DebugClear()
    {
        // Upgrades are cleared before OnFirstLoad runs, so the hotbar size drops back to the
        // starting size; the hotbar list is emptied but not shortened.
        _itemRecords.Clear();

        for (int index = 0; index < _hotbarContent.Count; index++)
        {
            _hotbarContent[index] = ItemId.Empty;
        }
        _upgradeRecords.Clear();
        
        OnFirstLoad();
        
        InventoryChanged?.Invoke();
    }

    public bool IsOnHotbar(ItemId itemId)
    {
        return _hotbarContent
            .Any(hotbarSlot => hotbarSlot == itemId);
    }

    public int HotbarIndexOf(ItemId itemId)
    {
        return _hotbarContent.IndexOf(itemId);
    }

    /// <summary>
    /// Linear search returning the first matching record's index, or -1.
    /// </summary>
    private int GetUpgradeRecordIndex(EquipmentUpgradeEnum targetUpgrade)
    {
        for (var index = 0; index < _upgradeRecords.Count; index++)
        {
            var record = _upgradeRecords[index];
            if (record.UpgradeConfig == targetUpgrade)
            {
                return index;
            }
        }

        return -1;
    }

    private UpgradeRecord GetUpgradeRecord(EquipmentUpgradeEnum targetUpgrade)
    {
        foreach (var record in _upgradeRecords)
        {
            if (record.UpgradeConfig == targetUpgrade)
            {
                return record;
            }
        }

        return null;
    }

    public bool HasUpgrade(EquipmentUpgradeEnum targetUpgrade)
    {
        return GetUpgradeRecord(targetUpgrade) != null;
    }

    /// <summary>
    /// Returns 0 both for a missing upgrade and for one bought at level 0; use HasUpgrade to tell
    /// these apart.
    /// </summary>
    public int GetUpgradeLevel(EquipmentUpgradeEnum upgrade)
    {
        var equipmentRecord = GetUpgradeRecord(upgrade);

        return equipmentRecord?.LevelIndex ?? 0;
    }

    /// <summary>
    /// Compares against the configured MaxLevel: MaxLevel 3 and level 3 gives true.
    /// </summary>
    public bool IsUpgradeMaxedOut(EquipmentUpgradeEnum upgrade)
    {
        var equipmentUpgrade = upgrade.ReadOrDefault();

        int maxLevel = equipmentUpgrade.MaxLevel;
        int currentLevel = GetUpgradeLevel(upgrade);

        return currentLevel >= maxLevel;
    }

    /// <summary>
    /// Unlocked when the configuration gives no dependency or the dependency upgrade is owned,
    /// enabled or not.
    /// </summary>
    public bool IsUpgradeUnlocked(EquipmentUpgradeEnum upgrade)
    {
        var dependency = upgrade.ReadOrDefault().Dependency;
        
        return dependency.Read() == null || HasUpgrade(dependency);
    }

    public bool IsUpgradeEnabled(EquipmentUpgradeEnum upgrade)
    {
        var record = GetUpgradeRecord(upgrade);
        if (record == null)
        {
            return false;
        }
        
        return record.IsEnabled;
    }

    public void LevelUpUpgrade(EquipmentUpgradeEnum upgrade)
    {
        // ChangeUpgradeRecord creates a missing record at level 0, so levelling up an unowned
        // upgrade gives level 1.
        int newLevelIndex = GetUpgradeLevel(upgrade) + 1;

        SetUpgradeLevel(upgrade, newLevelIndex);
    }

    /// <summary>
    /// New upgrades start at level 0 and enabled; buying one already owned keeps its record and
    /// only raises the event.
    /// </summary>
    public void BuyUpgrade(EquipmentUpgradeEnum upgrade)
    {
        if (!HasUpgrade(upgrade))
        {
            _upgradeRecords.Add(new UpgradeRecord(upgrade, 0, IsEnabled: true));
        }

        InventoryChanged?.Invoke();
    }

    public bool UpgradeHasSomethingToBuy(EquipmentUpgradeEnum upgrade)
    {
        // Levelable upgrades stay buyable until maxed; others only until owned.
        if (upgrade.ReadOrDefault().CanLevelUp)
        {
            return !IsUpgradeMaxedOut(upgrade);
        }

        return !HasUpgrade(upgrade);
    }

    public void SetUpgradeEnabledState(EquipmentUpgradeEnum upgrade, bool shouldBeEnabled)
    {
        ChangeUpgradeRecord(upgrade, record => record with { IsEnabled = shouldBeEnabled });
    }

    private void SetUpgradeLevel(EquipmentUpgradeEnum upgrade, int newLevelIndex)
    {
        ChangeUpgradeRecord(upgrade, record => record with { LevelIndex = newLevelIndex });
    }

    private void ChangeUpgradeRecord(EquipmentUpgradeEnum upgrade, Func<UpgradeRecord, UpgradeRecord> doChange)
    {
        // Creating the record first ensures the index lookup below never returns -1.
        if (!HasUpgrade(upgrade))
        {
            _upgradeRecords.Add(new UpgradeRecord(upgrade, 0, IsEnabled: true));
        }

        int index = GetUpgradeRecordIndex(upgrade);
        _upgradeRecords[index] = doChange(_upgradeRecords[index]);

        InventoryChanged?.Invoke();
    }

    /// <summary>
    /// Walks up the dependency chain: returns true as soon as a dependency is missing or disabled.
    /// For A needing B and B needing C, a disabled C makes this true for A.
    /// </summary>
    public bool IsDependencyDisabled(EquipmentUpgradeEnum uid)
    {
        EquipmentUpgrade dependency = uid.ReadOrDefault().Dependency.Read();
        if (dependency == null)
        {
            // no dependency
            return false;
        }

        if (!IsUpgradeEnabled(dependency.UidAsEnum()))
        {
            return true;
        }

        return IsDependencyDisabled(dependency.UidAsEnum());
    }

    /// <summary>
    /// Empties the slot that holds the item; does nothing when the item is not on the hotbar.
    /// </summary>
    public void RemoveItemIfEquipped(ItemId itemId)
    {
        if (!IsOnHotbar(itemId))
        {
            return;
        }

        int index = HotbarIndexOf(itemId);

        SetHotbarSlot(index, ItemId.Empty);
    }

    /// <summary>
    /// Owned non-levelable upgrades count as fully obtained; levelable ones only once maxed out.
    /// </summary>
    public bool HasFullyObtainedUpgrade(EquipmentUpgradeEnum upgrade)
    {
        if (!HasUpgrade(upgrade))
        {
            return false;
        }

        if (upgrade.ReadOrDefault().CanLevelUp)
        {
            return IsUpgradeMaxedOut(upgrade);
        }

        return true;
    }

    /// <summary>
    /// Filters the sorted list lazily, keeping the sort order.
    /// </summary>
    public IEnumerable<ItemId> AllUnlockedItemsSorted()
    {
        foreach (var item in AllPossibleItemsSorted())
        {
            if (HasItem(item))
            {
                yield return item;
            }
        }
    }

    private static IEnumerable<AnyConfigEnum> GetAllConfigIdsFromConfigTypeEnum(ConfigTypeEnum configTypeEnum)
    {
        // A config type with no type behind it yields a single None option; otherwise one option
        // per configured instance, using its uid.
        System.Type type = configTypeEnum.ReadType();
        if (type == null)
        {
            // no config, so it's just an item with no options
            yield return AnyConfigEnum.None;
        }
        else
        {
            foreach (var configInstance in ConfigServer.Instance.GetAllInstancesOfTypeNonGeneric(type))
            {
                yield return (AnyConfigEnum) configInstance.Uid();
            }
        }
    }

    public static IEnumerable<ItemId> AllPossibleItemsSorted()
    {
        // Sorted by the item type's SortOrder, ties broken by its translated name, and returned as
        // a list.
        var items = AllPossibleItemsUnsorted().ToList();

        items = items
            .OrderBy(x => x.ItemType.ReadOrDefault().SortOrder)
            .ThenBy(x => x.ItemType.ReadOrDefault().NameTemplate.TranslatedWithFallbackLocale().Content)
            .ToList();

        return items;
    }

    public static IEnumerable<ItemId> AllPossibleItemsUnsorted()
    {
        // Yields one ItemId per item type and config option pair, so a type with three options
        // appears three times.
        foreach (ItemType itemType in ConfigServer.Instance.GetAllInstancesOfType<ItemType>())
        {
            foreach (AnyConfigEnum combinatoricConfig in GetAllConfigIdsFromConfigTypeEnum(itemType.CombinatoricConfigType))
            {
                yield return new ItemId(itemType.UidAsEnum(), combinatoricConfig);
            }
        }
    }
}
