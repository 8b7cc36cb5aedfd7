/*
 * Names the footstep sound sets, one per ground surface plus Fall, as uint constants with None as
 * zero.
 */
#pragma warning disable 1591 // disable warning for missing documentation
namespace WelteVik.Generated;

public enum FootstepSoundsEnum : uint {
	None = 0,
	Fall = 2258410061,
	Grass = 3729711969,
	Marsh = 4288208576,
	Snow = 999927629,
	Stone = 1575378493,
	Water = 4013988516,
	Wood = 3352858848,
};
