/*
 * Extension methods link RarityEnum values to Rarity configs held by ConfigServer.Instance, using
 * the enum value as a uint instance ID. Read returns the lookup result as it is, HasValue tests it
 * for null, and ReadOrDefault substitutes a new instance when the lookup finds nothing.
 */
using BirdGameData.Core;
using WelteVikCore.Configuration;

namespace WelteVik.Generated;
public static class RarityEnumExtensions
{

	public static Rarity Read(this RarityEnum self)
	{
		var id = (uint)self;
		return ConfigServer.Instance.GetInstance<Rarity>(id);
	}

	public static bool HasValue(this RarityEnum self)
	{
		var id = (uint)self;
		var value = ConfigServer.Instance.GetInstance<Rarity>(id);
		if (value == null)
		{
			return false;
		}

		return true;
	}

	public static RarityEnum UidAsEnum(this Rarity self)
	{
		return (RarityEnum)self.Uid();
	}

	public static Rarity ReadOrDefault(this RarityEnum self)
	{
		var id = (uint)self;
		var value = ConfigServer.Instance.GetInstance<Rarity>(id);
		if (value == null)
		{
			var newInstance = new Rarity();

			// The with expression copies InstanceInfo with only InstanceId replaced by 0. The
			// fallback is a fresh object that the lookup never returned.
			newInstance.InstanceInfo = newInstance.InstanceInfo with { InstanceId = 0u };
			return newInstance;
		}

		return value;
	}
}
