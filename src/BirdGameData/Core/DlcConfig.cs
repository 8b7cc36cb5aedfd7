/*
 * A config type with no fields, stored under the type id Dlc.
 */
using WelteVikCore.Configuration;

namespace BirdGameData.Core;

[SerializedTypeId("Dlc")]
public class DlcConfig : Config
{
}
