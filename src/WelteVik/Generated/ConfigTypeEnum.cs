#pragma warning disable 1591 // disable warning for missing documentation
namespace WelteVik.Generated;

/// <summary>
/// Names the configuration categories as uint constants, with None as zero. Its values are not
/// sequential, so a member can't be found from its position.
/// </summary>
public enum ConfigTypeEnum : uint {
	None = 0,
	Achievement = 1112123776,
	Biome = 1683687481,
	BirdSpecies = 1174305928,
	CosmeticApparel = 1693685697,
	CosmeticCatalogue = 1671822882,
	CosmeticEye = 809506115,
	CosmeticMouth = 50485706,
	Dlc = 503436954,
	EquipmentUpgrade = 355123066,
	EquipmentUpgradeCategory = 630859989,
	FootstepSounds = 373813549,
	ItemType = 834574366,
	Level = 2046695192,
	Locale = 1337206863,
	LocalizationIdTable = 1770331413,
	LocalizationRootTable = 1619259327,
	PerchPointType = 326948821,
	PointOfInterest = 184411646,
	ProgressionConfig = 1693616551,
	RandomizedSounds = 2094353828,
	Rarity = 1124102894,
	SeedType = 2146862570,
	/// <summary>
	/// UnknownConfig is a named member with its own nonzero value, separate from None, so the two
	/// are not interchangeable.
	/// </summary>
	UnknownConfig = 1591099229,
};
