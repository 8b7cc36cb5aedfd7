/*
 * Names the three equipment upgrade categories as uint constants, with None as zero.
 */
#pragma warning disable 1591 // disable warning for missing documentation
namespace WelteVik.Generated;

public enum EquipmentUpgradeCategoryEnum : uint {
	None = 0,
	Binoculars = 332934666,
	Camera = 2785997709,
	Utility = 1452796838,
};
