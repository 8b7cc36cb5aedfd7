using BirdGameData.Core;
using WelteVikCore.Configuration;

namespace WelteVik.Generated;
public static class ItemTypeEnumExtensions
{

	public static ItemTypeEnum UidAsEnum(this ItemType self)
	{
		return (ItemTypeEnum)self.Uid();
	}

	/// <summary>
	/// Never returns null: when the id is not found, it builds a fresh ItemType whose InstanceId is
	/// forced to 0 so callers can still use it.
	/// </summary>
	public static ItemType ReadOrDefault(this ItemTypeEnum self)
	{
		var id = (uint)self;
		var value = ConfigServer.Instance.GetInstance<ItemType>(id);
		if (value == null)
		{
			var newInstance = new ItemType();

			newInstance.InstanceInfo = newInstance.InstanceInfo with { InstanceId = 0u };
			return newInstance;
		}

		return value;
	}
}
