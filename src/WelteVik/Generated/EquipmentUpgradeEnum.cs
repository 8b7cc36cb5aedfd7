/*
 * Names the equipment upgrades as uint constants, with None as zero and every other member
 * nonzero.
 */
#pragma warning disable 1591 // disable warning for missing documentation
namespace WelteVik.Generated;

public enum EquipmentUpgradeEnum : uint {
	None = 0,
	/// <summary>
	/// The name prefixes match EquipmentUpgradeCategoryEnum members, but nothing in the values ties
	/// an upgrade to a category. The prefix is the only link shown.
	/// </summary>
	BinocularsHighlightBirds = 193799287,
	BinocularsHighlightLifers = 4176874944,
	BinocularsHighlightPlayers = 1091046780,
	BinocularsHighlightShinies = 2688577850,
	CameraFilmCapacity = 2576991,
	CameraIdentifyBird = 1911774488,
	CameraShowPoses = 1836381538,
	CameraZoomLevel = 62433716,
	InventoryIncreaseCapacity = 1529179307,
	ScrapbookPage = 4273985996,
};
