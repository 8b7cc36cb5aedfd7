using BirdGameData.Core;
using WelteVikCore.Configuration;

namespace WelteVik.Generated;
public static class BirdSpeciesEnumExtensions
{

	/// <summary>
	/// Resolves the enum value as a config instance id; what comes back for an unknown id depends
	/// on ConfigServer.GetInstance.
	/// </summary>
	public static BirdSpecies Read(this BirdSpeciesEnum self)
	{
		var id = (uint)self;
		return ConfigServer.Instance.GetInstance<BirdSpecies>(id);
	}

	public static BirdSpeciesEnum UidAsEnum(this BirdSpecies self)
	{
		return (BirdSpeciesEnum)self.Uid();
	}

	/// <summary>
	/// Never returns null: when the id is not found, it builds a fresh BirdSpecies whose InstanceId is
	/// forced to 0 so callers can still use it.
	/// </summary>
	public static BirdSpecies ReadOrDefault(this BirdSpeciesEnum self)
	{
		var id = (uint)self;
		var value = ConfigServer.Instance.GetInstance<BirdSpecies>(id);
		if (value == null)
		{
			var newInstance = new BirdSpecies();

			newInstance.InstanceInfo = newInstance.InstanceInfo with { InstanceId = 0u };
			return newInstance;
		}

		return value;
	}
}
