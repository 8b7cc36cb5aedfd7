/*
 * Names the available locales as uint constants, with None as zero.
 */
#pragma warning disable 1591 // disable warning for missing documentation
namespace WelteVik.Generated;

public enum LocaleEnum : uint {
	None = 0,
	ChineseSimplified = 153734008,
	English = 632594830,
	French = 3773531450,
	German = 1348086716,
	Japanese = 4228018646,
	Polish = 2821021376,
	PortugueseBrazil = 2049019904,
	/// <summary>
	/// RandomLocale sits among the real languages, so Enum.GetValues returns it, and None, along
	/// with them.
	/// </summary>
	RandomLocale = 1176497046,
	Russian = 2900432950,
	Spanish = 3178793665,
};
