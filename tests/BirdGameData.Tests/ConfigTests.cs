/*
 * Loads small JSON configs through TestSetup and checks that generated enums, ConfigServer
 * lookups, ordering rules and localized text read them back as expected. Config entries are keyed
 * by type name and then by uid, and the tests reach them through enum members such as
 * BirdSpeciesEnum.Mallard. Loading a second config replaces the first, as the end of the first
 * test shows.
 */
using BirdGameData.Core;
using WelteVik.Generated;
using WelteVikCore.Configuration;
using Xunit;

namespace BirdGameData.Tests;

public class ConfigTests
{
    /// <summary>
    /// Each test that uses this text loads it itself. Entries left out, such as Robin or a Desert
    /// requirement, drive the default and missing paths, and the fall biome has no French text,
    /// which forces the English fallback.
    /// </summary>
    private const string Config = """
        {
          "Rarity": {
            "2346948767": { "score_value": 5 },
            "2418968707": { "score_value": 10 },
            "1803097666": { "score_value": 20 }
          },
          "BirdSpecies": { "3624733572": { "rarity": "N2Uncommon" } },
          "CosmeticApparel": { "1336262991": { "slot": "Hat" } },
          "CosmeticEye": { "348034179": {} },
          "CosmeticMouth": { "3587483543": {} },
          "EquipmentUpgrade": {
            "62433716": { "sort_order": 2, "repeat_count": 3 },
            "1529179307": { "sort_order": 1 }
          },
          "EquipmentUpgradeCategory": { "2785997709": {} },
          "ItemType": { "2123443225": { "upgrade_category": "Camera" } },
          "SeedType": { "1164630461": {} },
          "ProgressionConfig": {
            "258742974": { "star_requirements_per_biome": [ { "biome": "Marsh", "required_stars": 10 }, { "biome": "Snow", "required_stars": 25 } ] }
          },
          "Biome": {
            "3330238353": { "name": { "id": "biome__name__marsh" } },
            "3808529725": { "name": { "id": "biome__name__snow" } },
            "2333426325": { "name": { "id": "biome__name__fall" } }
          },
          "LocalizationRootTable": {
            "3607430511": {
              "texts": {
                "biome__name__marsh": { "English": "Marsh", "French": "Marais" },
                "biome__name__snow": { "English": "Snow", "French": "Banquise" },
                "biome__name__fall": { "English": "Autumn" }
              }
            }
          }
        }
        """;

    [Fact]
    public void LoadedConfigReadsBackThroughItsEnums()
    {
        TestSetup.LoadConfig(Config);

        Assert.Equal(RarityEnum.N2Uncommon, BirdSpeciesEnum.Mallard.Read().Rarity);
        Assert.Equal(BirdSpeciesEnum.Mallard, BirdSpeciesEnum.Mallard.ReadOrDefault().UidAsEnum());
        // MaxLevel reads repeat_count, 3 here, even though this config sets no is_repeatable.
        Assert.Equal(3, EquipmentUpgradeEnum.CameraZoomLevel.Read().MaxLevel);
        Assert.Equal(5, RarityEnum.N1Common.Read().ScoreValue);
        Assert.True(SeedTypeEnum.SeedA.HasValue());
        Assert.True(new Serialization.ItemId(ItemTypeEnum.Camera, AnyConfigEnum.None).CanBeUpgraded());
        Assert.IsType<CosmeticEye>(AnyConfigEnum.CosmeticEyeEyeA.Read());

        // Robin is not in the config, so ReadOrDefault gives a default instance, with uid 0 and
        // rarity None, rather than null.
        var absent = BirdSpeciesEnum.Robin.ReadOrDefault();
        Assert.Equal((0u, RarityEnum.None), (absent.Uid(), absent.Rarity));
        // The lookup is typed: a bird's uid asked for as a Rarity finds nothing.
        Assert.Null(ConfigServer.Instance.GetInstance<Rarity>((uint)BirdSpeciesEnum.Mallard));
        // Asking by the shared interface returns all three cosmetic types, compared here in order.
        Assert.Equal([typeof(CosmeticApparel), typeof(CosmeticEye), typeof(CosmeticMouth)],
            ConfigServer.Instance.GetAllInstancesOfType<ICosmeticConfig>().Select(cosmetic => cosmetic.GetType()));

        // This load replaces the earlier config, so Mallard reads null afterwards.
        TestSetup.LoadConfig("""{ "Dlc": { "3022658359": {} } }""");
        Assert.Null(BirdSpeciesEnum.Mallard.Read());
        Assert.IsType<DlcConfig>(ConfigServer.Instance.GetInstanceUntyped((uint)DlcEnum.SupporterPack));
    }

    [Fact]
    public void EveryConfigTypeAndEnumResolvesToATypeThatLoads()
    {
        // Every ConfigTypeEnum member except None must resolve through ReadType to a type whose
        // SerializedTypeId equals the member's name; None resolves to null.
        var loadableTypes = Enum.GetValues<ConfigTypeEnum>().Where(type => type != ConfigTypeEnum.None)
            .ToDictionary(type => type, type => type.ReadType());
        Assert.All(loadableTypes, pair => Assert.Equal(pair.Key.ToString(),
            ((SerializedTypeIdAttribute)Attribute.GetCustomAttribute(pair.Value!, typeof(SerializedTypeIdAttribute))!).Id));
        Assert.Null(ConfigTypeEnum.None.ReadType());

        // Every other generated enum ending in Enum must be recognized as a config enum and map
        // either to Config itself or to one of the loadable types; a failure reports the enum's
        // name.
        var enumTypes = typeof(ConfigTypeEnum).Assembly.GetTypes()
            .Where(type => type.IsEnum && type.Namespace == "WelteVik.Generated" && type.Name.EndsWith("Enum") && type != typeof(ConfigTypeEnum));
        Assert.All(enumTypes, enumType =>
        {
            Assert.True(ConfigEnumTypeChecker.IsConfigEnumType(enumType));
            var configType = ConfigEnumTypeChecker.GetConfigTypeFromEnumType(enumType);
            Assert.True(configType == typeof(Config) || loadableTypes.ContainsValue(configType), enumType.Name);
        });
    }

    [Fact]
    public void ConfigRulesOrderAndRequireAsConfigured()
    {
        TestSetup.LoadConfig(Config);

        var progression = ProgressionConfigEnum.GooseLakeProgression;
        var config = ConfigServer.Instance.GetInstance<ProgressionConfig>((uint)progression)!;
        // Requirements come from the per-biome list: Snow gives 25, Marsh gives 10, and Desert,
        // which is not listed, gives 0.
        Assert.Equal((25, 10, 0), (config.GetStarRequirementForBiome(BiomeEnum.Snow), config.GetStarRequirementForBiome(BiomeEnum.Marsh),
            config.GetStarRequirementForBiome(BiomeEnum.Desert)));

        // Order on upgrades follows sort_order: in this config InventoryIncreaseCapacity has 1 and
        // CameraZoomLevel has 2.
        var upgrades = ConfigServer.Instance.GetAllInstancesOfType<EquipmentUpgrade>().Order().Select(u => u.UidAsEnum());
        Assert.Equal([EquipmentUpgradeEnum.InventoryIncreaseCapacity, EquipmentUpgradeEnum.CameraZoomLevel], upgrades);
        // The rarities start out of order, so the check shows that Order sorts them rather than
        // keeping the input order.
        var rarities = new[] { RarityEnum.N3Rare, RarityEnum.N1Common, RarityEnum.N2Uncommon }.Select(r => r.Read()).Order();
        Assert.Equal([RarityEnum.N1Common, RarityEnum.N2Uncommon, RarityEnum.N3Rare], rarities.Select(r => r.UidAsEnum()));
    }

    [Fact]
    public void BiomesSortByNameInTheCurrentLocaleWithEnglishAsFallback()
    {
        TestSetup.LoadConfig(Config);
        var biomes = ConfigServer.Instance.GetAllInstancesOfType<Biome>().ToList();
        // Sorts by the translated name in the current locale, falling back to English where that
        // locale has no text.
        string SortedNames() => string.Join(", ", biomes.Order().Select(b => b.BiomeNameLocalized.TranslatedWithFallbackLocale().Content));

        Assert.Equal("Autumn, Marsh, Snow", SortedNames());
        LocalizedStringReference.CurrentLocale = LocaleEnum.French;
        // In French the fall biome has no text and keeps Autumn, which now sorts before Banquise
        // and Marais.
        Assert.Equal("Autumn, Banquise, Marais", SortedNames());
    }

    [Fact]
    public void TranslationsReportWhyTheyHaveNoText()
    {
        TestSetup.LoadConfig(Config);

        // A reference with no Id and one whose Id is cast from a value that names no slug both
        // give NoSlug.
        Assert.Equal(TranslationResult.NoSlug, new LocalizedStringReference().TranslatedWithFallbackLocale().Result);
        Assert.Equal(TranslationResult.NoSlug, new LocalizedStringReference { Id = (LocalizationTableIds)5 }.TranslatedWithFallbackLocale().Result);
        // A known slug with no text in the table gives NoTranslationForLocale and keeps the slug
        // as its content.
        var missing = new LocalizedStringReference { Id = LocalizationTableIds.biome__name__desert }.TranslatedWithFallbackLocale();
        Assert.Equal(new TranslatedString("biome__name__desert", TranslationResult.NoTranslationForLocale), missing);
    }
}
