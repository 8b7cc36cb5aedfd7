/*
 * Extension methods turn an AnyConfigEnum into its Config by using the enum value as a uint ID for
 * ConfigServer.Instance lookups, and turn a Config back into the enum through Uid().
 */
using WelteVikCore.Configuration;

namespace WelteVik.Generated;
public static class AnyConfigEnumExtensions
{

	public static Config? Read(this AnyConfigEnum self)
	{
		var id = (uint)self;
		return ConfigServer.Instance.GetInstance<Config>(id);
	}

	public static bool HasValue(this AnyConfigEnum self)
	{
		var id = (uint)self;
		var value = ConfigServer.Instance.GetInstance<Config>(id);
		if (value == null)
		{
			return false;
		}

		return true;
	}

	public static AnyConfigEnum UidAsEnum(this Config self)
	{
		return (AnyConfigEnum)self.Uid();
	}
}
