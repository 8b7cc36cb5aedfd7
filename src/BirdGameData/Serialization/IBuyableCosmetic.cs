/*
 * Describes a cosmetic that can be bought: its price and identifier, whether a save file already
 * owns it, and granting it to one.
 */
using BirdGameData.Telemetry;
using WelteVik.Generated;

namespace BirdGameData.Serialization
{
    public interface IBuyableCosmetic
    {
        int Price { get; }

        AnyConfigEnum GetBuyableUid();

        bool HasBeenBought(SaveFile saveFile);

        void Grant(SaveFile saveFile);
    }
}
