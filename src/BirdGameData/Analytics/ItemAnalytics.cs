/*
 * Tallies purchases of one item, named from its type and combinatoric config id.
 */
using BirdGameData.Serialization;
using BirdGameData.Telemetry;
using WelteVikCore.Analytics;
using WelteVikCore.Telemetry;

namespace BirdGameData.Analytics;

public class ItemAnalytics(ItemId itemId) : BaseAnalytics
{
    [DatabaseColumn("total_quantity_bought", false)]
    private int _totalQuantityBought;

    [DatabaseColumn("total_times_bought", false)]
    private int _totalTimesBought;

    [DatabaseColumn("item_name", true)]
    public string Name => $"{itemId.ItemType}_{itemId.CombinatoricConfigId}";

    public override void AddEvent(TelemetryRowDownload row, TelemetryEvent payload)
    {
        if (payload is TelemetryEventItemBought itemEvent)
        {
            _totalQuantityBought += itemEvent.Quantity;
            // For example, purchases of 3 and then 5 give a quantity of 8 and a count of 2.
            _totalTimesBought++;
        }
    }
}
