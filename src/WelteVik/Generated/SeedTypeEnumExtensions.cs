/*
 * Extension methods link SeedTypeEnum values to SeedType configs held by ConfigServer.Instance,
 * using the enum value as a uint instance ID. UidAsEnum maps back through Uid(). ReadOrDefault
 * returns a new SeedType when the ID has no instance.
 */
using BirdGameData.Core;
using WelteVikCore.Configuration;

namespace WelteVik.Generated;
public static class SeedTypeEnumExtensions
{

	public static SeedType Read(this SeedTypeEnum self)
	{
		var id = (uint)self;
		return ConfigServer.Instance.GetInstance<SeedType>(id);
	}

	public static bool HasValue(this SeedTypeEnum self)
	{
		var id = (uint)self;
		var value = ConfigServer.Instance.GetInstance<SeedType>(id);
		if (value == null)
		{
			return false;
		}

		return true;
	}

	public static SeedTypeEnum UidAsEnum(this SeedType self)
	{
		return (SeedTypeEnum)self.Uid();
	}

	/// <summary>
	/// On a miss, this returns a new SeedType whose InstanceId is set to 0 rather than null, so
	/// callers can use the result without a null check.
	/// </summary>
	public static SeedType ReadOrDefault(this SeedTypeEnum self)
	{
		var id = (uint)self;
		var value = ConfigServer.Instance.GetInstance<SeedType>(id);
		if (value == null)
		{
			var newInstance = new SeedType();

			newInstance.InstanceInfo = newInstance.InstanceInfo with { InstanceId = 0u };
			return newInstance;
		}

		return value;
	}
}
