/*
 * Defines gameplay telemetry payloads that Newtonsoft.Json serializes under SerializedTypeId tags.
 * Several events also implement ITelemetryEventInvolving* interfaces, whose Get* methods report
 * the birds, items, upgrades or cosmetics an event concerns. Each of those methods yields a single
 * value, except the photos-developed event, which returns its whole species set. PurchaseInfo and
 * GuidebookPhotoInfo are nested payloads shared by several events. The cheat event can be built
 * from a parsed argument list and turned back into command text.
 */
using System.Collections.Generic;
using System.Linq;
using BirdGameData.Core;
using BirdGameData.Serialization;
using WelteVik.Generated;
using WelteVikCore.ArgumentParsing;
using WelteVikCore.Configuration;
using WelteVikCore.Telemetry;

namespace BirdGameData.Telemetry;

[SerializedTypeId("cheat_used")]
public class TelemetryEventCheatUsed : TelemetryEvent
{
	[Newtonsoft.Json.JsonProperty("command")]
	public string Command = string.Empty;

	/// <summary>
	/// Args starts as an empty array, so InvokedString and serialization see no null unless it is
	/// assigned one.
	/// </summary>
	[Newtonsoft.Json.JsonProperty("args")]
	public string[] Args = System.Array.Empty<string>();

	/// <summary>
	/// Leaves the defaults in place: an empty command and no arguments.
	/// </summary>
	public TelemetryEventCheatUsed()
	{
	}

	/// <summary>
	/// Only the command is set; Args stays empty.
	/// </summary>
	public TelemetryEventCheatUsed(string command)
	{
		Command = command;
	}

	public TelemetryEventCheatUsed(string command, PositionalArgumentList args)
	{
		Command = command;
		// The collection expression copies the tokens returned by GetUserEnteredTokens into a new
		// array, so later changes to the argument list do not alter this event.
		Args = [.. args.GetUserEnteredTokens()];
	}

	/// <summary>
	/// Joins the command and its arguments with single spaces. For example, "give" with ["seed",
	/// "3"] gives "give seed 3", and "give" with no arguments gives "give " with a trailing space.
	/// </summary>
	public string InvokedString()
	{
		return Command + " " + string.Join(" ", Args);
	}
}

[SerializedTypeId("point_of_interest_added")]
public class TelemetryEventPointOfInterestAdded : TelemetryEvent
{
	[Newtonsoft.Json.JsonProperty("point_of_interest")]
	public PointOfInterestEnum PointOfInterest;
}

[SerializedTypeId("stars_gained")]
public class TelemetryEventStarsGained : TelemetryEvent, ITelemetryEventInvolvingBirds
{
	[Newtonsoft.Json.JsonProperty("gained_stars")]
	public int GainedStars { get; set; }

	/// <summary>
	/// The photo info is created eagerly, so GetInvolvedBirds can read BirdSpecies without a null
	/// check unless the object is replaced.
	/// </summary>
	[Newtonsoft.Json.JsonProperty("photo_info")]
	public GuidebookPhotoInfo GuidebookPhotoInfo = new GuidebookPhotoInfo();

	[Newtonsoft.Json.JsonProperty("is_first_photo_in_slot")]
	public bool IsFirstPhotoInSlot { get; set; }

	/// <summary>
	/// This is an iterator that yields exactly one species, read when it is enumerated rather than
	/// when it is called.
	/// </summary>
	public IEnumerable<BirdSpeciesEnum> GetInvolvedBirds()
	{
		yield return GuidebookPhotoInfo.BirdSpecies;
	}
}

public class GuidebookPhotoInfo
{
	[Newtonsoft.Json.JsonProperty("bird_species")]
	public BirdSpeciesEnum BirdSpecies { get; set; }

	[Newtonsoft.Json.JsonProperty("pose")]
	public GuidebookPose Pose { get; set; }

	[Newtonsoft.Json.JsonProperty("total_stars")]
	public int TotalStars { get; set; }

	/// <summary>
	/// JsonIgnore keeps the key out of the JSON. A new GuidebookKey is built from the current
	/// species and pose on every read.
	/// </summary>
	[Newtonsoft.Json.JsonIgnore]
	public GuidebookKey GuidebookKey =>
		new GuidebookKey(BirdSpecies, Pose);
}

[SerializedTypeId("photos_developed")]
public class TelemetryEventPhotosDeveloped : TelemetryEvent,
	ITelemetryEventInvolvingBirds
{
	[Newtonsoft.Json.JsonProperty("gained_stars")]
	public int GainedStars { get; set; }

	[Newtonsoft.Json.JsonProperty("number_of_guidebook_qualifying_photos")]
	public int GuidebookQualifyingPhotos { get; set; }

	[Newtonsoft.Json.JsonProperty("money_gained")]
	public int GainedMoney { get; set; }

	[Newtonsoft.Json.JsonProperty("number_of_photos_developed")]
	public int CountPhotosDeveloped { get; set; }

	[Newtonsoft.Json.JsonProperty("average_star_rating")]
	public float AverageStarRating { get; set; }

	[Newtonsoft.Json.JsonProperty("number_of_birds_pictured")]
	public int TotalBirdsPictured { get; set; }

	/// <summary>
	/// A HashSet stores each species once however many photos showed it, and it serializes as a
	/// JSON array.
	/// </summary>
	[Newtonsoft.Json.JsonProperty("birds_used")]
	public HashSet<BirdSpeciesEnum> BirdSpeciesUsed { get; set; } = new();

	/// <summary>
	/// Returns the set itself rather than a copy, so later changes to BirdSpeciesUsed show up in
	/// any enumeration made after them.
	/// </summary>
	public IEnumerable<BirdSpeciesEnum> GetInvolvedBirds()
	{
		return BirdSpeciesUsed;
	}
}

[SerializedTypeId("button_pressed")]
public class TelemetryEventButtonPressed : TelemetryEvent
{
	[Newtonsoft.Json.JsonProperty("description")]
	public string Description = string.Empty;
}

[SerializedTypeId("item_bought")]
public class TelemetryEventItemBought : TelemetryEvent, ITelemetryEventInvolvingItem
{
	[Newtonsoft.Json.JsonProperty("item_id")]
	public ItemId ItemId { get; set; }

	/// <summary>
	/// PurchaseInfo is created eagerly with a zero price and zero currency until filled in.
	/// </summary>
	[Newtonsoft.Json.JsonProperty("purchase_info")]
	public PurchaseInfo PurchaseInfo = new PurchaseInfo();

	[Newtonsoft.Json.JsonProperty("quantity")]
	public int Quantity { get; set; }

	/// <summary>
	/// Yields the one item ID for the involved-item interface.
	/// </summary>
	public IEnumerable<ItemId> GetInvolvedItems()
	{
		yield return ItemId;
	}
}

[SerializedTypeId("upgrade_bought")]
public class TelemetryEventUpgradeBought : TelemetryEvent, ITelemetryEventInvolvingUpgrade
{
	[Newtonsoft.Json.JsonProperty("config_id")]
	public EquipmentUpgradeEnum ConfigId { get; set; }

	[Newtonsoft.Json.JsonProperty("purchase_info")]
	public PurchaseInfo PurchaseInfo = new PurchaseInfo();

	[Newtonsoft.Json.JsonProperty("level")]
	public int Level { get; set; }

	/// <summary>
	/// Yields the single upgrade this purchase concerns. The toggled event below does the same with
	/// its own ConfigId.
	/// </summary>
	public IEnumerable<EquipmentUpgradeEnum> GetInvolvedUpgrades()
	{
		yield return ConfigId;
	}
}

[SerializedTypeId("upgrade_toggled")]
public class TelemetryEventUpgradeToggled : TelemetryEvent, ITelemetryEventInvolvingUpgrade
{
	[Newtonsoft.Json.JsonProperty("config_id")]
	public EquipmentUpgradeEnum ConfigId { get; set; }

	[Newtonsoft.Json.JsonProperty("is_enabled")]
	public bool IsEnabled { get; set; }

	public IEnumerable<EquipmentUpgradeEnum> GetInvolvedUpgrades()
	{
		yield return ConfigId;
	}
}

[SerializedTypeId("change_guidebook_photo")]
public class TelemetryEventChangedGuidebookPhoto : TelemetryEvent,
	ITelemetryEventInvolvingBirds
{
	[Newtonsoft.Json.JsonProperty("pose")]
	public GuidebookPose Pose { get; set; }

	[Newtonsoft.Json.JsonProperty("bird_species")]
	public BirdSpeciesEnum Bird { get; set; }

	/// <summary>
	/// Reports the species whose guidebook photo changed. The pose is not included in this result.
	/// </summary>
	public IEnumerable<BirdSpeciesEnum> GetInvolvedBirds()
	{
		yield return Bird;
	}
}

/// <summary>
/// A shared purchase payload used by item, upgrade and apparel purchases. Both values default to
/// zero.
/// </summary>
public class PurchaseInfo
{
	[Newtonsoft.Json.JsonProperty("purchase_price")]
	public int Price { get; set; }

	[Newtonsoft.Json.JsonProperty("held_currency_before_purchase")]
	public int HeldCurrencyBeforePurchase { get; set; }
}

[SerializedTypeId("cosmetic_equipped")]
public class TelemetryEventCosmeticEquipped : TelemetryEvent, ITelemetryEventInvolvingCosmetic
{
	[Newtonsoft.Json.JsonProperty("config_id")]
	public ulong ConfigId { get; set; }

	public IEnumerable<AnyConfigEnum> GetInvolvedCosmetics()
	{
		// Casting through uint keeps only the low 32 bits in an unchecked context. For example,
		// 0x1_0000_0005 becomes config 5.
		yield return (AnyConfigEnum)(uint)ConfigId;
	}
}

[SerializedTypeId("apparel_bought")]
public class TelemetryEventApparelBought : TelemetryEvent,
	ITelemetryEventInvolvingCosmetic
{
	[Newtonsoft.Json.JsonProperty("config_id")]
	public AnyConfigEnum ConfigId { get; set; }

	public IEnumerable<AnyConfigEnum> GetInvolvedCosmetics()
	{
		yield return ConfigId;
	}

	[Newtonsoft.Json.JsonProperty("purchase_info")]
	public PurchaseInfo PurchaseInfo = new PurchaseInfo();
}

[SerializedTypeId("loading_screen_lasted_too_long")]
public class TelemetryEventLoadingScreenTooLong : TelemetryEvent
{
	/// <summary>
	/// Serialized under the key "increment_value". The field is zero unless set.
	/// </summary>
	[Newtonsoft.Json.JsonProperty("increment_value")]
	public int NumberFlagValue;

	/// <summary>
	/// The duration is a float number of seconds and is set only at initialization.
	/// </summary>
	[Newtonsoft.Json.JsonProperty("duration")]
	public float DurationSeconds { get; init; }

	[Newtonsoft.Json.JsonProperty("named_flags")]
	public string NamedFlags { get; init; } = string.Empty;
}

[SerializedTypeId("loading_screen_long_load_finished")]
public class TelemetryEventLoadingScreenLongLoadFinished : TelemetryEvent
{
	/// <summary>
	/// The total duration is a float number of seconds, written under the key "duration" like the
	/// too-long event.
	/// </summary>
	[Newtonsoft.Json.JsonProperty("duration")]
	public float TotalDurationSeconds { get; init; }
}
