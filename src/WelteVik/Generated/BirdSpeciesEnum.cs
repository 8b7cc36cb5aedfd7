/*
 * Names the bird species as constants over a 32-bit unsigned integer, so a species can be stored
 * or compared as one uint and turned back into a name. None is zero and every other member has a
 * nonzero value. The values follow no sequence, and their numeric order differs from declaration
 * order, so they can't serve as indexes or ranges.
 */
#pragma warning disable 1591 // disable warning for missing documentation
namespace WelteVik.Generated;

/// <summary>
/// The base type is uint because many values exceed int.MaxValue (2147483647), for example
/// AmericanCoot at 3498930420. With an int base these would not compile. A uint that matches no
/// member still casts to the enum without error, so only Enum.IsDefined or a switch default reveals
/// it.
/// </summary>
public enum BirdSpeciesEnum : uint {
	/// <summary>
	/// None is default(BirdSpeciesEnum), the value of an unassigned field or a zeroed uint, so it
	/// stands for no species chosen.
	/// </summary>
	None = 0,
	AmericanCoot = 3498930420,
	AmericanKestrel = 4000750393,
	AmericanThreetoedWoodpecker = 2808727094,
	AmericanWoodcock = 1472885273,
	AnnasHummingbird = 437870758,
	AustralianMagpie = 1475571314,
	BaldEagle = 2198046896,
	BarnOwl = 1534843988,
	BeltedKingfisher = 4051627065,
	BlackHeadedGrosbeak = 3085975301,
	BlackchinnedHummingbird = 1620475936,
	Bluejay = 808893225,
	BohemianWaxwing = 2831389667,
	Bufflehead = 2939902885,
	BullocksOriole = 1401935878,
	Bushtit = 3432232672,
	CaliforniaQuail = 489211891,
	CalliopeHummingbird = 4138106707,
	CanadaGoose = 2189262580,
	CedarWaxwing = 1574178499,
	Chickadee = 3306682702,
	CommonGrackle = 791795426,
	CommonLoon = 1857779051,
	Crow = 1109176177,
	DownyWoodpecker = 1011507425,
	/// <summary>
	/// Female and male are separate members with separate values, so a check for one will not match
	/// the other.
	/// </summary>
	EveningGrosbeakFemale = 1212419011,
	EveningGrosbeakMale = 3563815576,
	GalahCockatoo = 642953959,
	GoldenCrownedSparrow = 4052481336,
	GoldenEagle = 733327702,
	GreyCrownedRosyFinch = 3543160349,
	HairyWoodpecker = 120007949,
	HoodedMerganser = 3996698036,
	HornedGrebe = 1771181444,
	HouseFinch = 2241421835,
	Junco = 1134431932,
	LongTailedDuck = 999435369,
	Mallard = 3624733572,
	MarshWren = 3767029809,
	MourningDove = 1432983329,
	MuteSwan = 45240785,
	NorthernFlicker = 2122427754,
	NorthernMockingbird = 2018572440,
	NorthernShrike = 1190380309,
	Osprey = 2650878177,
	PeregrineFalcon = 1731614291,
	PiedBilledGrebe = 462702495,
	Pigeon = 3766660767,
	PileatedWoodpecker = 3434398329,
	PineGrosbeak = 1048090873,
	PinkRobin = 2751676543,
	PurpleFinch = 2676610399,
	Raven = 1103901753,
	RedBreastedNuthatch = 3696704353,
	RedTailedHawk = 2748426968,
	RedwingedBlackbird = 1377053430,
	Robin = 1635400471,
	RubyCrownedKinglet = 2622702721,
	RufousHummingbird = 3238972438,
	ShortEaredOwl = 35598402,
	SnowBunting = 1728950781,
	SnowyOwlFemale = 4144607131,
	SnowyOwlMale = 3779481712,
	SpottedTowhee = 595762382,
	StellarsJay = 3978241195,
	SulphurCrestedCockatoo = 4282218016,
	TownsendsWarbler = 3714650131,
	TrumpeterSwan = 3476209598,
	TurkeyVulture = 2020203320,
	VariedThrushFemale = 4176326466,
	VariedThrushMale = 4051795702,
	WesternBluebird = 2680486320,
	WhiteTailedPtarmigan = 2845209682,
	YellowRumpedWarbler = 2840341493,
	YellowWarbler = 752592682,
};
