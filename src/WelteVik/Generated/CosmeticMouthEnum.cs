#pragma warning disable 1591 // disable warning for missing documentation
namespace WelteVik.Generated;

/// <summary>
/// Names sixteen mouth cosmetics, MouthA to MouthP, as uint constants, with None as zero.
/// </summary>
public enum CosmeticMouthEnum : uint {
	None = 0,
	/// <summary>
	/// Neighbouring letters have unrelated values, for example MouthA is 3587483543 and MouthB is
	/// 4049734416. Members can't be reached by arithmetic.
	/// </summary>
	MouthA = 3587483543,
	MouthB = 4049734416,
	MouthC = 1144994456,
	MouthD = 3032437365,
	MouthE = 2102920544,
	MouthF = 2671169291,
	MouthG = 1437983085,
	MouthH = 1980668300,
	MouthI = 3303325554,
	MouthJ = 3004871786,
	MouthK = 575534693,
	MouthL = 195258637,
	MouthM = 2056570340,
	MouthN = 3367809248,
	MouthO = 4049326206,
	MouthP = 1773249864,
};
