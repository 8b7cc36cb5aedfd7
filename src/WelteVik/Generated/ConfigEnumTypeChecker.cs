/*
 * Maps enum types to the config types they identify, using a static dictionary that
 * IsConfigEnumType fills on its first call. GetConfigTypeFromEnumType only reads that dictionary,
 * so before any IsConfigEnumType call it returns null for every type. Once filled, the dictionary
 * is not rebuilt.
 */
using System;
using System.Collections.Generic;
using BirdGameData.Core;
using WelteVikCore.Configuration;

namespace WelteVik.Generated;

public static class ConfigEnumTypeChecker
{
	/// <summary>
	/// Returns null for types with no entry, and for all types until IsConfigEnumType has filled
	/// the cache.
	/// </summary>
	public static Type? GetConfigTypeFromEnumType(Type enumType)
	{
		return EnumTypeCache.GetValueOrDefault(enumType, null);
	}

	/// <summary>
	/// This flag stops the Adds from running a second time. Dictionary.Add throws on a duplicate
	/// key, so a second fill would fail.
	/// </summary>
	private static bool HasGeneratedEnumTypeCache;
	private static readonly Dictionary<Type, Type?> EnumTypeCache = new();

	public static bool IsConfigEnumType(Type type)
	{
		if (HasGeneratedEnumTypeCache)
		{
			return EnumTypeCache.ContainsKey(type);
		}

		// Each entry pairs an enum type with its config class. AnyConfigEnum maps to the base
		// Config type, so it matches configs of any kind.
		EnumTypeCache.Add(typeof(UnknownConfigEnum), typeof(UnknownConfig));
		EnumTypeCache.Add(typeof(AchievementEnum), typeof(AchievementConfig));
		EnumTypeCache.Add(typeof(BiomeEnum), typeof(Biome));
		EnumTypeCache.Add(typeof(BirdSpeciesEnum), typeof(BirdSpecies));
		EnumTypeCache.Add(typeof(CosmeticApparelEnum), typeof(CosmeticApparel));
		EnumTypeCache.Add(typeof(CosmeticEyeEnum), typeof(CosmeticEye));
		EnumTypeCache.Add(typeof(CosmeticMouthEnum), typeof(CosmeticMouth));
		EnumTypeCache.Add(typeof(CosmeticCatalogueEnum), typeof(CosmeticPack));
		EnumTypeCache.Add(typeof(DlcEnum), typeof(DlcConfig));
		EnumTypeCache.Add(typeof(EquipmentUpgradeEnum), typeof(EquipmentUpgrade));
		EnumTypeCache.Add(typeof(EquipmentUpgradeCategoryEnum), typeof(EquipmentUpgradeCategory));
		EnumTypeCache.Add(typeof(FootstepSoundsEnum), typeof(FootstepSounds));
		EnumTypeCache.Add(typeof(ItemTypeEnum), typeof(ItemType));
		EnumTypeCache.Add(typeof(LevelEnum), typeof(Level));
		EnumTypeCache.Add(typeof(LocaleEnum), typeof(Locale));
		EnumTypeCache.Add(typeof(LocalizationIdTableEnum), typeof(LocalizationIdTable));
		EnumTypeCache.Add(typeof(LocalizationRootTableEnum), typeof(LocalizationRootTable));
		EnumTypeCache.Add(typeof(PerchPointTypeEnum), typeof(PerchPointType));
		EnumTypeCache.Add(typeof(PointOfInterestEnum), typeof(PointOfInterestConfig));
		EnumTypeCache.Add(typeof(ProgressionConfigEnum), typeof(ProgressionConfig));
		EnumTypeCache.Add(typeof(RandomizedSoundsEnum), typeof(RandomizedSounds));
		EnumTypeCache.Add(typeof(RarityEnum), typeof(Rarity));
		EnumTypeCache.Add(typeof(SeedTypeEnum), typeof(SeedType));
		EnumTypeCache.Add(typeof(AnyConfigEnum), typeof(Config));

		// The flag is set only after every entry is added, and the membership check then uses the
		// full table.
		HasGeneratedEnumTypeCache = true;
		return EnumTypeCache.ContainsKey(type);
	}
}
