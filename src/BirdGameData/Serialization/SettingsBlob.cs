namespace BirdGameData.Serialization;

/// <summary>
/// Base record of a group of settings that is saved and shared as one piece.
/// </summary>
public abstract record SettingsBlob;
