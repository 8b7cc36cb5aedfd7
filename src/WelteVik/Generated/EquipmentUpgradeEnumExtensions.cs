using BirdGameData.Core;
using WelteVikCore.Configuration;

namespace WelteVik.Generated;
public static class EquipmentUpgradeEnumExtensions
{

	/// <summary>
	/// Resolves the enum value as a config instance id; what comes back for an unknown id depends
	/// on ConfigServer.GetInstance.
	/// </summary>
	public static EquipmentUpgrade Read(this EquipmentUpgradeEnum self)
	{
		var id = (uint)self;
		return ConfigServer.Instance.GetInstance<EquipmentUpgrade>(id);
	}

	public static EquipmentUpgradeEnum UidAsEnum(this EquipmentUpgrade self)
	{
		return (EquipmentUpgradeEnum)self.Uid();
	}

	/// <summary>
	/// Never returns null: when the id is not found, it builds a fresh EquipmentUpgrade whose InstanceId is
	/// forced to 0 so callers can still use it.
	/// </summary>
	public static EquipmentUpgrade ReadOrDefault(this EquipmentUpgradeEnum self)
	{
		var id = (uint)self;
		var value = ConfigServer.Instance.GetInstance<EquipmentUpgrade>(id);
		if (value == null)
		{
			var newInstance = new EquipmentUpgrade();

			newInstance.InstanceInfo = newInstance.InstanceInfo with { InstanceId = 0u };
			return newInstance;
		}

		return value;
	}
}
