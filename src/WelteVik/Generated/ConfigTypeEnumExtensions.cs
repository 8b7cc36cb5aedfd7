/*
 * Resolves each ConfigTypeEnum member to the runtime Type that ConfigServer.Instance has
 * registered under a fixed string ID. Any value outside the listed members gives null.
 */
using System;
using WelteVikCore.Configuration;

namespace WelteVik.Generated;
public static class ConfigTypeEnumExtensions
{
	public static Type? ReadType(this ConfigTypeEnum configTypeEnum)
	{
		// The strings are IDs passed to TypeFromId, not names resolved here by reflection. For
		// example, ConfigTypeEnum.Biome looks up "Biome". The result depends on what ConfigServer
		// has registered for that ID.
		return (configTypeEnum) switch
		{
			ConfigTypeEnum.UnknownConfig => ConfigServer.Instance.TypeFromId("UnknownConfig"),
			ConfigTypeEnum.Achievement => ConfigServer.Instance.TypeFromId("Achievement"),
			ConfigTypeEnum.Biome => ConfigServer.Instance.TypeFromId("Biome"),
			ConfigTypeEnum.BirdSpecies => ConfigServer.Instance.TypeFromId("BirdSpecies"),
			ConfigTypeEnum.CosmeticApparel => ConfigServer.Instance.TypeFromId("CosmeticApparel"),
			ConfigTypeEnum.CosmeticEye => ConfigServer.Instance.TypeFromId("CosmeticEye"),
			ConfigTypeEnum.CosmeticMouth => ConfigServer.Instance.TypeFromId("CosmeticMouth"),
			ConfigTypeEnum.CosmeticCatalogue => ConfigServer.Instance.TypeFromId("CosmeticCatalogue"),
			ConfigTypeEnum.Dlc => ConfigServer.Instance.TypeFromId("Dlc"),
			ConfigTypeEnum.EquipmentUpgrade => ConfigServer.Instance.TypeFromId("EquipmentUpgrade"),
			ConfigTypeEnum.EquipmentUpgradeCategory => ConfigServer.Instance.TypeFromId("EquipmentUpgradeCategory"),
			ConfigTypeEnum.FootstepSounds => ConfigServer.Instance.TypeFromId("FootstepSounds"),
			ConfigTypeEnum.ItemType => ConfigServer.Instance.TypeFromId("ItemType"),
			ConfigTypeEnum.Level => ConfigServer.Instance.TypeFromId("Level"),
			ConfigTypeEnum.Locale => ConfigServer.Instance.TypeFromId("Locale"),
			ConfigTypeEnum.LocalizationIdTable => ConfigServer.Instance.TypeFromId("LocalizationIdTable"),
			ConfigTypeEnum.LocalizationRootTable => ConfigServer.Instance.TypeFromId("LocalizationRootTable"),
			ConfigTypeEnum.PerchPointType => ConfigServer.Instance.TypeFromId("PerchPointType"),
			ConfigTypeEnum.PointOfInterest => ConfigServer.Instance.TypeFromId("PointOfInterest"),
			ConfigTypeEnum.ProgressionConfig => ConfigServer.Instance.TypeFromId("ProgressionConfig"),
			ConfigTypeEnum.RandomizedSounds => ConfigServer.Instance.TypeFromId("RandomizedSounds"),
			ConfigTypeEnum.Rarity => ConfigServer.Instance.TypeFromId("Rarity"),
			ConfigTypeEnum.SeedType => ConfigServer.Instance.TypeFromId("SeedType"),
			_ => null,
		};
	}
}
