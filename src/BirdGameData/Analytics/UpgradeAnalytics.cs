/*
 * Tallies purchase events and on/off toggle events for one equipment upgrade, keyed in the
 * database by the upgrade's enum name. AddEvent counts every bought or toggled event it is given
 * without checking which upgrade the event names, so callers must pass it only this upgrade's
 * events. Each toggle goes to the on or the off counter according to its IsEnabled flag.
 */
using WelteVik.Generated;
using WelteVikCore.Analytics;
using WelteVikCore.Telemetry;
using BirdGameData.Core;
using BirdGameData.Telemetry;

namespace BirdGameData.Analytics;

public class UpgradeAnalytics : BaseAnalytics
{
    [DatabaseColumn("total_times_bought", false)]
    private int _totalTimesBought;
    [DatabaseColumn("total_times_toggled_off", false)]
    private int _totalTimesToggledOff;
    [DatabaseColumn("total_times_toggled_on", false)]
    private int _totalTimesToggledOn; 
    private readonly EquipmentUpgrade _upgrade;
    
    public UpgradeAnalytics(EquipmentUpgrade upgrade)
    {
        _upgrade = upgrade;
    }
    
    [DatabaseColumn("upgrade_name", isPrimaryKey: true)] 
    public string UpgradeName => _upgrade.UidAsEnum().ToString();
    
    public override void AddEvent(TelemetryRowDownload row, TelemetryEvent payload)
    {
        if (payload is TelemetryEventUpgradeBought eventUpgradeBought)
        {
            _totalTimesBought++;
        }

        if (payload is TelemetryEventUpgradeToggled eventUpgradeToggled)
        {
            if (eventUpgradeToggled.IsEnabled)
            {
                _totalTimesToggledOn++;
            }
            else
            {
                _totalTimesToggledOff++;
            }
        }
    }
}
