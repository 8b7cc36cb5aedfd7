/*
 * A config type with no fields, stored under the type id Achievement.
 */
using WelteVikCore.Configuration;

namespace BirdGameData.Core;

[SerializedTypeId("Achievement")]
public class AchievementConfig : Config
{
}
