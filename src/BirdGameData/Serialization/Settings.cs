/*
 * Holds the player's saved settings as JSON-mapped properties, along with enums used by the
 * settings screens, several of which carry EnumDescriptiveName localization keys. A file older
 * than SplitRememberScope carries only one remember-scope flag. After reading settings,
 * UpgradeSettingsIfNeeded has to be called to copy that flag into both the camera flag and the
 * binocular flag. It also stamps the current version.
 */
using System;
using Newtonsoft.Json;
using WelteVikCore.Core;

namespace BirdGameData.Serialization
{
    /// <summary>
    /// The upgrade check compares versions with &lt;, so new versions must keep numbers rising in
    /// the order they were added.
    /// </summary>
    public enum SettingsVersion
    {
        Unknown = 0,
        SplitRememberScope = 1
    }

    /// <summary>
    /// The player's settings as saved.
    /// </summary>
    public class Settings
    {
        /// <summary>
        /// When a file has no "version" field, the property keeps its default of Unknown (0). It is
        /// then treated as older than SplitRememberScope and gets upgraded.
        /// </summary>
        [JsonProperty("version")]
        public SettingsVersion Version { get; set; }

        /// <summary>
        /// The one remember-scope flag of files older than SplitRememberScope.
        /// </summary>
        [JsonProperty("remember_scope")]
        public bool LegacyRememberScope { get; set; }

        [JsonProperty("remember_camera_scope")]
        public bool RememberCameraScope { get; set; }

        [JsonProperty("remember_binocular_scope")]
        public bool RememberBinocularScope { get; set; }

        /// <summary>
        /// Brings settings read from an older file up to the current version, in place.
        /// </summary>
        public static void UpgradeSettingsIfNeeded(Settings settings)
        {
            // Example: version 0 with remember_scope true ends with both split flags true and
            // version 1. A second call changes nothing because the check then fails.
            if (settings.Version < SettingsVersion.SplitRememberScope)
            {
                // Any camera or binocular values read from an old file are overwritten here by the
                // single legacy flag.
                settings.RememberCameraScope = settings.LegacyRememberScope;
                settings.RememberBinocularScope = settings.LegacyRememberScope;
                // Stamping the version makes the upgrade run once; the legacy flag itself is left
                // unchanged.
                settings.Version = SettingsVersion.SplitRememberScope;
            }
        }
    }

    public enum SettingsCategoryType
    {
        None = 0,
        General = 1,
        Graphics = 2,
        Audio = 3,
        Gamepad = 4,
        Keybinds = 5,
        Accessibility = 6,
        Lobby = 7
    }

    public enum ImageFileFormat
    {
        Png = 0,
        WebP = 1
    }

    /// <summary>
    /// Uses the same localization keys as HoldOrToggle, so both show identical hold and toggle
    /// labels.
    /// </summary>
    [Serializable]
    public enum CameraMode {
        [EnumDescriptiveName("settings.hold_button_mode.hold", null)]
        Hold = 0,
        [EnumDescriptiveName("settings.hold_button_mode.toggle", null)]
        Toggle = 1
    }

    [Serializable]
    public enum FullscreenMode
    {
        [EnumDescriptiveName("settings.window_mode.windowed", null)]
        Windowed = 0,
        [EnumDescriptiveName("settings.window_mode.windowed_fullscreen", null)]
        WindowedFullscreen = 1,
        [EnumDescriptiveName("settings.window_mode.fullscreen", null)]
        Fullscreen = 2
    }

    [Serializable]
    public enum HoldOrToggle
    {
        [EnumDescriptiveName("settings.hold_button_mode.hold", null)]
        Hold = 0,
        [EnumDescriptiveName("settings.hold_button_mode.toggle", null)]
        Toggle = 1
    }

    [Serializable]
    public enum VoiceMode
    {
        [EnumDescriptiveName("settings.voice_mode.always_on", null)]
        AlwaysOn = 0,
        [EnumDescriptiveName("settings.voice_mode.push_to_talk", null)]
        PushToTalk = 1,
        [EnumDescriptiveName("settings.voice_mode.toggle", null)]
        Toggle = 2,
        /// <summary>
        /// AlwaysOff is set to 10 rather than 3, leaving 3 to 9 unused; the other modes keep their
        /// listed numbers.
        /// </summary>
        [EnumDescriptiveName("settings.voice_mode.always_off", null)]
        AlwaysOff = 10
    }

    [Serializable]
    public enum LobbyMode
    {
        [EnumDescriptiveName("settings.lobby_mode.public_unlisted", null)]
        LobbyCodeAndFriendsOnly = 0,
        [EnumDescriptiveName("settings.lobby_mode.public", null)]
        OpenToPublic = 1,
        [EnumDescriptiveName("settings.lobby_mode.offline_singleplayer", null)]
        OfflineSingleplayer = 2
    }
}
