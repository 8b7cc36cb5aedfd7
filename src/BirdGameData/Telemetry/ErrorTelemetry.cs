/*
 * Defines telemetry event payloads that Newtonsoft.Json serializes, each tagged with a
 * SerializedTypeId string and using JsonProperty names that fix the JSON keys. Most string and
 * array members start as "unknown" or empty, so a member left unset still serializes as a value
 * rather than null. SessionSummary is nested inside the app-stopped event. SessionSummary and the
 * lobby-joined event override ToString to give readable one-line text.
 */
using System;
using BirdGameData.Serialization;
using WelteVik.Generated;
using WelteVikCore.ArgumentParsing;
using WelteVikCore.Configuration;
using WelteVikCore.Core;
using WelteVikCore.Telemetry;

namespace BirdGameData.Telemetry;

/// <summary>
/// The JsonProperty names, not the member names, set the JSON keys, so renaming a member here
/// leaves the serialized shape unchanged.
/// </summary>
[SerializedTypeId("app_started")]
public class TelemetryEventAppStarted : TelemetryEvent
{
	/// <summary>
	/// GameLocale has no initializer, so it serializes as the enum's zero value unless the creator
	/// sets it.
	/// </summary>
	[Newtonsoft.Json.JsonProperty("game_locale")]
	public LocaleEnum GameLocale;

	[Newtonsoft.Json.JsonProperty("app_version")]
	public WelteVikVersion Version { get; init; } = new WelteVikVersion();

	[Newtonsoft.Json.JsonProperty("os_name")]
	public string OperatingSystemName { get; init; } = "unknown";

	[Newtonsoft.Json.JsonProperty("device_model")]
	public string DeviceModel { get; init; } = "unknown";

	/// <summary>
	/// Both argument arrays default to empty, so an event built without them writes [] instead of
	/// null.
	/// </summary>
	[Newtonsoft.Json.JsonProperty("true_args")]
	public string[] TrueArgs { get; init; } = Array.Empty<string>();

	[Newtonsoft.Json.JsonProperty("user_args")]
	public string[] UserArgs { get; init; } = Array.Empty<string>();

	/// <summary>
	/// DeviceLanguage and RenderingDriver are plain mutable fields, unlike the init-only properties
	/// above, so code can fill them in after construction.
	/// </summary>
	[Newtonsoft.Json.JsonProperty("device_language")]
	public string DeviceLanguage = "unknown";

	[Newtonsoft.Json.JsonProperty("rendering_driver")]
	public string RenderingDriver = "unknown";
}

[SerializedTypeId("app_stopped")]
public class TelemetryEventAppStopped : TelemetryEvent
{
	/// <summary>
	/// This starts at TimeSpan.Zero. Newtonsoft writes a TimeSpan as its string form by default,
	/// such as "00:00:00".
	/// </summary>
	[Newtonsoft.Json.JsonProperty("session_duration")]
	public TimeSpan SessionDuration = TimeSpan.Zero;

	/// <summary>
	/// The summary is created eagerly, so a stopped event always carries zeroed counters unless
	/// they are filled or the summary is replaced.
	/// </summary>
	[Newtonsoft.Json.JsonProperty("session_summary")]
	public SessionSummary SessionSummary = new SessionSummary();
}

public class SessionSummary
{
	[Newtonsoft.Json.JsonProperty("number_of_pictures_taken")]
	public int NumberOfPicturesTaken;

	[Newtonsoft.Json.JsonProperty("number_of_lobbies_joined")]
	public int NumberOfLobbiesJoined;

	/// <summary>
	/// The counts are inserted as they are; for example, 2 lobbies and 5 pictures give "Joined 2
	/// lobbies, Took 5 pictures".
	/// </summary>
	public override string ToString()
	{
		return
			$"Joined {NumberOfLobbiesJoined} lobbies, Took {NumberOfPicturesTaken} pictures";
	}
}

[SerializedTypeId("steam_init_failed")]
public class TelemetryEventSteamworksFailed : TelemetryEvent
{
	/// <summary>
	/// The status code is kept as a string rather than a number, and defaults to "unknown".
	/// </summary>
	[Newtonsoft.Json.JsonProperty("status_code")]
	public string StatusCode { get; init; } = "unknown";
	[Newtonsoft.Json.JsonProperty("verbal_error")]
	public string VerbalError { get; init; } = "unknown";
}

[SerializedTypeId("player_banned")]
public class TelemetryEventPlayerBanned : TelemetryEvent
{
	/// <summary>
	/// The ID is held as a 64-bit unsigned value and written to JSON as a plain number.
	/// </summary>
	[Newtonsoft.Json.JsonProperty("steam_id")]
	public ulong BannedPlayerSteamId;
}

[SerializedTypeId("locale_changed")]
public class TelemetryEventLocaleChanged : TelemetryEvent
{
	[Newtonsoft.Json.JsonProperty("locale")]
	public LocaleEnum Locale { get; set; }
}

[SerializedTypeId("controller_used")]
public class TelemetryEventSwitchedToController : TelemetryEvent
{
	[Newtonsoft.Json.JsonProperty("controller_name")]
	public string ControllerName { get; set; } = "unknown";
}

[SerializedTypeId("auto_locale_chosen")]
public class TelemetryEventAutoLocaleChosen : TelemetryEvent
{
	/// <summary>
	/// Unlike the snake_case keys elsewhere, this key keeps the exact casing "ChosenLocale". It
	/// defaults to LocaleEnum.None when unset.
	/// </summary>
	[Newtonsoft.Json.JsonProperty("ChosenLocale")]
	public LocaleEnum ChosenLocale { get; init; } = LocaleEnum.None;
}

[SerializedTypeId("lobby_joined")]
public class TelemetryEventLobbyJoined : TelemetryEvent
{
	[Newtonsoft.Json.JsonProperty("player_count")]
	public int PlayerCount { get; set; }

	[Newtonsoft.Json.JsonProperty("lobby_id")]
	public ulong LobbyId { get; set; }

	[Newtonsoft.Json.JsonProperty("is_owner")]
	public bool IsOwner { get; set; }

	/// <summary>
	/// LobbySettings has no initializer and may be null. String interpolation renders a null value
	/// as empty text.
	/// </summary>
	[Newtonsoft.Json.JsonProperty("lobby_settings")]
	public LobbySettings LobbySettings { get; set; }

	/// <summary>
	/// IsOwner picks the verb. For example, an owner of lobby 42 with 3 players gives "Created
	/// lobby 42 with 3 players. Had settings: " followed by LobbySettings.ToString(), or nothing if
	/// the settings are null.
	/// </summary>
	public override string ToString()
	{
		var action = "Joined";
		if (IsOwner)
		{
			action = "Created";
		}

		return
			$"{action} lobby {LobbyId} with {PlayerCount} players. Had settings: {LobbySettings}";
	}
}

[SerializedTypeId("error_black_screen")]
public class TelemetryEventErrorBlackScreen : TelemetryEvent
{
	/// <summary>
	/// Screenshot has no default, so it is null unless set in the object initializer.
	/// </summary>
	[Newtonsoft.Json.JsonProperty("screenshot")]
	public SerializedImage Screenshot { get; init; }
}
