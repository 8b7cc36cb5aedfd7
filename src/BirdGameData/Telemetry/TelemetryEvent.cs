/*
 * Declares optional interfaces that a telemetry event can implement to report the birds, upgrades,
 * items or cosmetics it involves. Each returns a sequence, so one event can name several of them.
 */
using System.Collections.Generic;
using BirdGameData.Serialization;
using WelteVik.Generated;

namespace BirdGameData.Telemetry
{
    public interface ITelemetryEventInvolvingBirds
    {
        IEnumerable<BirdSpeciesEnum> GetInvolvedBirds();
    }

    public interface ITelemetryEventInvolvingUpgrade
    {
        IEnumerable<EquipmentUpgradeEnum> GetInvolvedUpgrades();
    }

    public interface ITelemetryEventInvolvingItem
    {
        IEnumerable<ItemId> GetInvolvedItems();
    }

    public interface ITelemetryEventInvolvingCosmetic
    {
        IEnumerable<AnyConfigEnum> GetInvolvedCosmetics();
    }
}
