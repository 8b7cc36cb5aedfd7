/*
 * Gives each new analytics object a primary_id column value from a shared static counter starting
 * at zero.
 */
using WelteVikCore.Analytics;

namespace BirdGameData.Analytics;

public abstract class BaseAnalyticsWithSimplePrimaryKey : BaseAnalytics
{
    private static ulong _latestId;

    [DatabaseColumn("primary_id", true)]
    private ulong _primaryId;

    protected BaseAnalyticsWithSimplePrimaryKey()
    {
        _primaryId = _latestId++;
    }
}
