/*
 * An attribute that carries one name, set once through its constructor.
 */
using System;

namespace BirdGameData.Serialization;

public class SteamLobbyField : Attribute
{
    public string Name { get; }

    public SteamLobbyField(string name)
    {
        Name = name;
    }
}
