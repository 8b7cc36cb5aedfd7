/*
 * Gathers statistics for one cosmetic config: how often it was equipped, how many apparel purchase
 * events were seen, and a DLC flag fixed at construction. The slot and name columns are recomputed
 * from the config's concrete type on every read. AddEvent updates the counters as events arrive.
 */
using WelteVikCore.Analytics;
using BirdGameData.Telemetry;
using WelteVik.Generated;
using WelteVikCore.Configuration;
using WelteVikCore.Telemetry;
using BirdGameData.Core;

namespace BirdGameData.Analytics;

public class CosmeticAnalytics : BaseAnalytics
{
    private readonly Config _config;

    [DatabaseColumn("is_dlc", false)]
    private bool _isDlc;

    [DatabaseColumn("number_of_times_bought", false)]
    private int _numberOfTimesBought;

    [DatabaseColumn("number_of_times_equipped", false)]
    private int _numberOfTimesEquipped;

    public CosmeticAnalytics(Config config, bool isDlc)
    {
        _config = config;
        _isDlc = isDlc;
    }

    [DatabaseColumn("slot", false)]
    public string Slot
    {
        get
        {
            // Eyes and mouths get fixed labels and apparel uses the name of its own slot enum; any
            // other config type reports Unknown.
            return _config switch
            {
                CosmeticEye => "Eye",
                CosmeticMouth => "Mouth",
                CosmeticApparel apparel => apparel.Slot.ToString(),
                _ => "Unknown",
            };
        }
    }

    [DatabaseColumn("cosmetic_name", true)]
    public string Name
    {
        get
        {
            var fallback = _config.UidAsEnum().ToString();
            switch (_config)
            {
                // The localized player-facing name is used only for apparel whose localization id
                // is positive. Everything else, including apparel with id 0, falls back to the
                // config's enum name.
                case CosmeticApparel { PlayerFacingNameLocalized: {Id: > 0} } apparel:
                    return apparel.PlayerFacingNameLocalized.TranslatedWithFallbackLocale();
                default:
                    return fallback;
            }
        }
    }

    public override void AddEvent(TelemetryRowDownload row, TelemetryEvent payload)
    {
        switch (payload)
        {
            case TelemetryEventCosmeticEquipped equippedPayload:
            {
                // An equip counts only when its config id matches this cosmetic's uid.
                if (equippedPayload.ConfigId == _config.Uid())
                {
                    _numberOfTimesEquipped++;
                }
                break;
            }
            case TelemetryEventApparelBought boughtPayload:
            {
                _numberOfTimesBought++;
                break;
            }
        }
    }
}
