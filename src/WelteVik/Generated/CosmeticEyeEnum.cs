#pragma warning disable 1591 // disable warning for missing documentation
namespace WelteVik.Generated;

/// <summary>
/// Names sixteen eye cosmetics, EyeA to EyeP, as uint constants, with None as zero.
/// </summary>
public enum CosmeticEyeEnum : uint {
	None = 0,
	/// <summary>
	/// The letters run in declaration order, but the values do not follow them: EyeA + 1 is not
	/// EyeB.
	/// </summary>
	EyeA = 348034179,
	EyeB = 2288045844,
	EyeC = 2320110067,
	EyeD = 1867141499,
	EyeE = 1762051473,
	EyeF = 3477269602,
	EyeG = 849303176,
	EyeH = 1016940498,
	EyeI = 2424018003,
	EyeJ = 1763143552,
	EyeK = 669857399,
	EyeL = 1080130811,
	EyeM = 2667424795,
	EyeN = 3210079594,
	EyeO = 801877777,
	EyeP = 503695825,
};
