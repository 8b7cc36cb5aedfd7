/*
 * Defines the lobby settings a host can change. Each property uses one name as both its JSON key
 * and its Steam lobby field key, plus a settings category and localization id for display. The
 * initializers give a new lobby code-and-friends access and shared biome progression, with voice
 * chat, bird poop and shiny birds all enabled.
 */
using Newtonsoft.Json;
using WelteVik.Generated;

namespace BirdGameData.Serialization
{
    public record LobbySettings : SettingsBlob
    {
        /// <summary>
        /// All five settings pass the same DynamicSetting arguments apart from their first
        /// localization id: the General category, LocalizationTableIds.None as the second id, and
        /// false as the last argument.
        /// </summary>
        [SteamLobbyField("lobby_mode")]
        [JsonProperty("lobby_mode")]
        [DynamicSetting(
            SettingsCategoryType.General,
            LocalizationTableIds.lobby_settings__lobby_access,
            LocalizationTableIds.None,
            false)]
        public LobbyMode LobbyMode { get; set; } = LobbyMode.LobbyCodeAndFriendsOnly;

        [SteamLobbyField("biome_progression_mode")]
        [JsonProperty("biome_progression_mode")]
        [DynamicSetting(
            SettingsCategoryType.General,
            LocalizationTableIds.lobby_settings__progression,
            LocalizationTableIds.None,
            false)]
        public BiomeProgressionMode BiomeProgressionMode { get; set; } = BiomeProgressionMode.SharedProgression;

        [SteamLobbyField("voice")]
        [JsonProperty("voice")]
        [DynamicSetting(
            SettingsCategoryType.General,
            LocalizationTableIds.lobby_settings__voice_chat,
            LocalizationTableIds.None,
            false)]
        public bool EnableVoiceChat { get; set; } = true;

        [SteamLobbyField("bird_poop")]
        [JsonProperty("bird_poop")]
        [DynamicSetting(
            SettingsCategoryType.General,
            LocalizationTableIds.lobby_settings__allow_bird_poop,
            LocalizationTableIds.None,
            false)]
        public bool EnableBirdPoop { get; set; } = true;

        [SteamLobbyField("shinies")]
        [JsonProperty("shinies")]
        [DynamicSetting(
            SettingsCategoryType.General,
            LocalizationTableIds.lobby_settings__allow_shiny_birds,
            LocalizationTableIds.None,
            false)]
        public bool EnableShinyBirds { get; set; } = true;
    }
}
