/*
 * Checks Inventory, the other save types and a few helpers against a small config. The constructor
 * loads that config before each test, since xUnit makes a new instance of the class for every
 * test. Items are named by ItemId, which pairs an item type with a config entry, or with None for
 * types that are not combinatoric. Upgrade levels, hotbar slots and consumable counts are changed
 * through Inventory methods and read back, in places after a JSON round trip.
 */
using BirdGameData.Core;
using BirdGameData.Serialization;
using Newtonsoft.Json;
using WelteVik.Generated;
using Xunit;

namespace BirdGameData.Tests;

public class InventoryTests
{
    /// <summary>
    /// Camera, Binoculars and Seeds get sort orders 0, 1 and 2, and Whistle shares 2 with Seeds.
    /// Seeds expands over the two seed types. The two dependency entries chain CameraIdentifyBird
    /// to CameraShowPoses and CameraShowPoses to CameraZoomLevel, as the upgrade test relies on.
    /// </summary>
    private const string Config = """
        {
          "SeedType": { "1164630461": {}, "2546266075": {} },
          "ItemType": {
            "1122122102": { "sort_order": 2, "is_consumable": true, "name_template": { "id": "item__name__whistle" } },
            "2123443225": { "sort_order": 0, "name_template": { "id": "item__name__camera" } },
            "1931675675": { "sort_order": 2, "is_consumable": true, "combinatoric_config_type": "SeedType", "name_template": { "id": "item__name__seeds" } },
            "4847958": { "sort_order": 1, "name_template": { "id": "item__name__binoculars" } }
          },
          "EquipmentUpgrade": {
            "1529179307": { "is_repeatable": true, "repeat_count": 5 },
            "62433716": { "is_repeatable": true, "repeat_count": 3 },
            "1836381538": { "dependency": "CameraZoomLevel" },
            "1911774488": { "dependency": "CameraShowPoses" }
          },
          "BirdSpecies": { "3624733572": {} },
          "LocalizationRootTable": {
            "3607430511": { "texts": { "item__name__whistle": { "English": "Whistle" }, "item__name__seeds": { "English": "Seeds" } } }
          }
        }
        """;

    /// <summary>
    /// Camera and Binoculars pair their type with None; SeedsA pairs Seeds with one seed type, one
    /// of the two items that Seeds expands to.
    /// </summary>
    private static readonly ItemId Camera = new(ItemTypeEnum.Camera, AnyConfigEnum.None);
    private static readonly ItemId Binoculars = new(ItemTypeEnum.Binoculars, AnyConfigEnum.None);
    private static readonly ItemId SeedsA = new(ItemTypeEnum.Seeds, AnyConfigEnum.SeedTypeSeedA);

    public InventoryTests()
    {
        TestSetup.LoadConfig(Config);
    }

    [Fact]
    public void FirstLoadEquipsTheCameraAndBinocularsAndItemsAreGrantedAndSpent()
    {
        var inventory = new Inventory();
        var cameraOwnedAtEachChange = new List<bool>();
        // Records camera ownership at each InventoryChanged, so the check below expects the camera
        // to be held at every change raised during first load.
        inventory.InventoryChanged += () => cameraOwnedAtEachChange.Add(inventory.HasItem(Camera));
        inventory.OnFirstLoad();
        Assert.Equal((Camera, Binoculars), (inventory.GetItemAtHotbarSlot(0), inventory.GetItemAtHotbarSlot(1)));
        Assert.All(cameraOwnedAtEachChange, Assert.True);

        // 3 granted plus 1 from GrantItem gives 4. Spending 10 then leaves 0, not a negative
        // count, and the seeds are no longer held.
        inventory.GrantConsumable(SeedsA, 3);
        inventory.GrantItem(SeedsA);
        Assert.Equal(4, inventory.GetConsumableQuantity(SeedsA));
        inventory.SpendQuantity(SeedsA, 10);
        Assert.Equal((0, false), (inventory.GetConsumableQuantity(SeedsA), inventory.HasItem(SeedsA)));

        // The camera is not consumable: GrantItem still marks it as held, but asking for its
        // quantity logs the error and gives 0.
        inventory.GrantItem(Camera);
        Assert.True(inventory.HasItem(Camera));
        var count = 0;
        var log = TestSetup.CaptureLog(() => count = inventory.GetConsumableQuantity(Camera));
        Assert.Equal(0, count);
        Assert.Contains("not consumable: Camera", log);
    }

    [Fact]
    public void TheHotbarGrowsWithItsUpgradeAndHoldsAnItemOnce()
    {
        var inventory = new Inventory();
        inventory.OnFirstLoad();

        // Slot 5 lies past the starting hotbar, so this set is ignored. Two levels of
        // InventoryIncreaseCapacity bring the size to 6, and the same call then lands.
        inventory.SetHotbarSlot(5, SeedsA);
        Assert.Null(inventory.GetItemAtHotbarSlot(5));
        inventory.LevelUpUpgrade(EquipmentUpgradeEnum.InventoryIncreaseCapacity);
        inventory.LevelUpUpgrade(EquipmentUpgradeEnum.InventoryIncreaseCapacity);
        inventory.SetHotbarSlot(5, SeedsA);
        Assert.Equal((6, SeedsA), (inventory.CurrentHotbarSize, inventory.GetItemAtHotbarSlot(5)));

        // An item sits in one slot at most: moving Camera to slot 3 empties slot 0.
        inventory.SetHotbarSlot(3, Camera);
        Assert.Equal((null, Camera, 3), (inventory.GetItemAtHotbarSlot(0), inventory.GetItemAtHotbarSlot(3), inventory.HotbarIndexOf(Camera)));
    }

    [Fact]
    public void UpgradesAreBoughtLevelledToTheirMaximumAndToggledAlongTheirDependencies()
    {
        var inventory = new Inventory();
        // CameraShowPoses stays locked until CameraZoomLevel, its dependency, is bought.
        Assert.False(inventory.IsUpgradeUnlocked(EquipmentUpgradeEnum.CameraShowPoses));

        inventory.BuyUpgrade(EquipmentUpgradeEnum.CameraZoomLevel);
        Assert.True(inventory.IsUpgradeUnlocked(EquipmentUpgradeEnum.CameraShowPoses));
        // With repeat_count 3, three level-ups after the purchase exhaust CameraZoomLevel.
        for (var level = 0; level < 3; level++)
        {
            Assert.True(inventory.UpgradeHasSomethingToBuy(EquipmentUpgradeEnum.CameraZoomLevel));
            inventory.LevelUpUpgrade(EquipmentUpgradeEnum.CameraZoomLevel);
        }
        Assert.True(inventory.HasFullyObtainedUpgrade(EquipmentUpgradeEnum.CameraZoomLevel));
        Assert.False(inventory.UpgradeHasSomethingToBuy(EquipmentUpgradeEnum.CameraZoomLevel));

        // CameraShowPoses has no repeat_count here, so one purchase leaves nothing more to buy.
        inventory.BuyUpgrade(EquipmentUpgradeEnum.CameraShowPoses);
        Assert.False(inventory.UpgradeHasSomethingToBuy(EquipmentUpgradeEnum.CameraShowPoses));
        Assert.False(inventory.IsDependencyDisabled(EquipmentUpgradeEnum.CameraIdentifyBird));
        // CameraIdentifyBird depends on CameraShowPoses, which depends on CameraZoomLevel.
        // Disabling CameraZoomLevel alone is enough for CameraIdentifyBird to report a disabled
        // dependency.
        inventory.SetUpgradeEnabledState(EquipmentUpgradeEnum.CameraZoomLevel, false);
        Assert.False(inventory.IsUpgradeEnabled(EquipmentUpgradeEnum.CameraZoomLevel));
        Assert.True(inventory.IsDependencyDisabled(EquipmentUpgradeEnum.CameraIdentifyBird));
    }

    [Fact]
    public void AllPossibleItemsAreOnePerCombinatoricConfigBySortOrderThenName()
    {
        // Seeds expands into SeedA and SeedB. Seeds and Whistle share sort_order 2 and are then
        // ordered by name, Seeds before Whistle.
        Assert.Equal(
            [Camera, Binoculars, SeedsA, new ItemId(ItemTypeEnum.Seeds, AnyConfigEnum.SeedTypeSeedB), new ItemId(ItemTypeEnum.Whistle, AnyConfigEnum.None)],
            Inventory.AllPossibleItemsSorted());
    }

    [Fact]
    public void SaveDataKeepsItsContentThroughJson()
    {
        // Serializes with Newtonsoft's default settings and reads the result back, so each save
        // type must keep its state through its own JSON mapping.
        T RoundTrip<T>(T value) => JsonConvert.DeserializeObject<T>(JsonConvert.SerializeObject(value))!;
        var inventory = new Inventory();
        inventory.OnFirstLoad();
        inventory.GrantConsumable(SeedsA, 2);
        inventory.LevelUpUpgrade(EquipmentUpgradeEnum.CameraZoomLevel);
        var history = new History();
        history.IncrementNumberOfSightings(BirdSpeciesEnum.Mallard.Read());
        history.IncrementNumberOfShinySightings(BirdSpeciesEnum.Mallard.Read());
        history.MarkSeenPointOfInterest(PointOfInterestEnum.Obelisk);
        var cosmetics = new PurchasedCosmetics();
        cosmetics.GrantApparel(AnyConfigEnum.CosmeticApparelCapHatCamo);
        var progression = new SerializedProgression();
        progression.MarkBiomeUnlocked(BiomeEnum.Marsh);

        var loadedInventory = RoundTrip(inventory);
        // Slot 1 holds Binoculars from first load, and the upgrade level is 1 after one level-up
        // with no purchase.
        Assert.Equal((Binoculars, 2, 1), (loadedInventory.GetItemAtHotbarSlot(1), loadedInventory.GetConsumableQuantity(SeedsA),
            loadedInventory.GetUpgradeLevel(EquipmentUpgradeEnum.CameraZoomLevel)));
        Assert.Equal(250, RoundTrip(new Wallet { Currency = 250 }).Currency);
        var loadedHistory = RoundTrip(history);
        Assert.True(loadedHistory.HasSeenBirdSpeciesShiny(BirdSpeciesEnum.Mallard) && loadedHistory.HasSeenPointOfInterest(PointOfInterestEnum.Obelisk));
        // The shiny sighting is not added to the sighting count, which stays at 1.
        Assert.Equal(1, loadedHistory.NumberOfBirdSightings(BirdSpeciesEnum.Mallard.Read()));
        Assert.True(RoundTrip(cosmetics).HasBoughtApparel(AnyConfigEnum.CosmeticApparelCapHatCamo));
        Assert.Equal([BiomeEnum.Marsh], RoundTrip(progression).UnlockedBiomes());
    }

    [Fact]
    public void ASettingsRangeLeftAtItsDefaultsSpansZeroToOne()
    {
        var slider = new SettingsRangeAttribute().GetSliderValues();

        Assert.Equal((0f, 1f), (slider.Min, slider.Max));
    }

    [Fact]
    public void PricesShowOrangeWhenUnaffordable()
    {
        var wallet = new Wallet { Currency = 100 };

        // A price above the currency shows Colors.Orange, whose green of 0.647 times 255 rounds to
        // 165, a5 in hex. A price equal to the currency counts as affordable and shows yellow.
        Assert.Equal(("ffa500ff", "ffff00ff"), (wallet.GetPriceColor(101), wallet.GetPriceColor(100)));
    }

    [Fact]
    public void GuidebookKeysRoundTripThroughTheirString()
    {
        var key = new GuidebookKey(BirdSpeciesEnum.AmericanCoot, GuidebookPose.InFlight);
        // malformed starts out as a valid key, so the later Assert.Null proves that FromSerialized
        // returned null for the bad text.
        GuidebookKey? malformed = key;

        // The serialized form is the species uid and the pose number joined by a colon, and
        // FromSerialized reads it back into an equal key.
        Assert.Equal("3498930420:3", key.Serialized());
        Assert.Equal(key, GuidebookKey.FromSerialized(key.Serialized()));
        Assert.Contains("Failed to deserialize coot as a GuidebookKey", TestSetup.CaptureLog(() => malformed = GuidebookKey.FromSerialized("coot")));
        Assert.Null(malformed);
    }
}
