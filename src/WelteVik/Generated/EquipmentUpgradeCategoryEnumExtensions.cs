/*
 * Finds an upgrade category's config by using the enum value as its uid; null when none is loaded.
 */
using BirdGameData.Core;
using WelteVikCore.Configuration;

namespace WelteVik.Generated;
public static class EquipmentUpgradeCategoryEnumExtensions
{

	public static EquipmentUpgradeCategory Read(this EquipmentUpgradeCategoryEnum self)
	{
		var id = (uint)self;
		return ConfigServer.Instance.GetInstance<EquipmentUpgradeCategory>(id);
	}
}
