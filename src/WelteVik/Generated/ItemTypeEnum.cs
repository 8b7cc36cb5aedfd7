/*
 * Names the item types as uint constants, with None as zero and every other member nonzero.
 */
#pragma warning disable 1591 // disable warning for missing documentation
namespace WelteVik.Generated;

public enum ItemTypeEnum : uint {
	None = 0,
	/// <summary>
	/// Binoculars and Camera have different values from the members of the same name in
	/// EquipmentUpgradeCategoryEnum.
	/// </summary>
	Binoculars = 4847958,
	Camera = 2123443225,
	Seeds = 1931675675,
	SelfieStick = 1056473126,
	ShinyBell = 489440379,
	WarpTotem = 3790894930,
	Whistle = 1122122102,
};
