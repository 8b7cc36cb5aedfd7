/*
 * Names the cosmetic catalogues as uint constants, with None as zero and every other member
 * nonzero.
 */
#pragma warning disable 1591 // disable warning for missing documentation
namespace WelteVik.Generated;

public enum CosmeticCatalogueEnum : uint {
	None = 0,
	BaseCosmetics = 1082749154,
	FriendlyIndies = 2238233546,
	SupporterPack = 1509236035,
};
