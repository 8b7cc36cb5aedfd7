/*
 * Names the levels as uint constants, with None as zero and every other member nonzero.
 */
#pragma warning disable 1591 // disable warning for missing documentation
namespace WelteVik.Generated;

public enum LevelEnum : uint {
	None = 0,
	Debug = 3206800045,
	DemoMap = 2643322065,
	EmuIsland = 3158434238,
	GooseLake = 853044554,
};
