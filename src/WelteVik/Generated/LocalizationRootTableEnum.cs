/*
 * Names the one root localization table as a uint constant, with None as zero.
 */
#pragma warning disable 1591 // disable warning for missing documentation
namespace WelteVik.Generated;

public enum LocalizationRootTableEnum : uint {
	None = 0,
	LocalizationTable = 3607430511,
};
