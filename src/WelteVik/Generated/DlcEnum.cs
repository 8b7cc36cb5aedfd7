/*
 * Names a single downloadable content pack as a uint constant, with None as zero.
 */
#pragma warning disable 1591 // disable warning for missing documentation
namespace WelteVik.Generated;

public enum DlcEnum : uint {
	None = 0,
	/// <summary>
	/// Its value differs from CosmeticCatalogueEnum.SupporterPack (1509236035), so a cast between
	/// the two enums does not carry the meaning across.
	/// </summary>
	SupporterPack = 3022658359,
};
