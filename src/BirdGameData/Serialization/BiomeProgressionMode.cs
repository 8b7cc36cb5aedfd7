/*
 * Three progression modes for lobby settings. Each value carries a name localization key and a
 * description key through EnumDescriptiveName.
 */
using WelteVikCore.Core;

namespace BirdGameData.Serialization;

public enum BiomeProgressionMode
{
    [EnumDescriptiveName("lobby_settings.progression.shared","lobby_settings.progression.shared.description")]
    SharedProgression,
    [EnumDescriptiveName("lobby_settings.progression.individual","lobby_settings.progression.individual.description")]
    IndividualProgression,
    [EnumDescriptiveName("lobby_settings.progression.open_world","lobby_settings.progression.open_world.description")]
    OpenWorld
}
