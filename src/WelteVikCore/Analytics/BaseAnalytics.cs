using System.Reflection;
using WelteVikCore.Telemetry;

namespace WelteVikCore.Analytics;

/// <summary>
/// A row of an analysis table, built from the telemetry events added to it.
/// </summary>
public abstract class BaseAnalytics
{
    private const BindingFlags DeclaredMembers =
        BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

    private readonly List<(TelemetryRowDownload Row, TelemetryEvent Payload)> _events = [];

    public abstract void AddEvent(TelemetryRowDownload row, TelemetryEvent payload);

    /// <summary>
    /// Keeps the events in time order; events with the same time stay in the order added.
    /// </summary>
    protected void AddEventToSortedList(TelemetryRowDownload row, TelemetryEvent payload)
    {
        var index = _events.FindLastIndex(e => e.Row.CreatedAtTimeStamp <= row.CreatedAtTimeStamp) + 1;
        _events.Insert(index, (row, payload));
    }

    /// <summary>
    /// Each [DatabaseColumn] field and property, private ones included, from the base class down.
    /// </summary>
    public IEnumerable<DatabaseColumnValue> GetColumns()
    {
        var types = new Stack<Type>();
        for (var type = GetType(); type != null; type = type.BaseType)
        {
            types.Push(type);
        }

        foreach (var type in types)
        {
            foreach (var field in type.GetFields(DeclaredMembers))
            {
                if (field.GetCustomAttribute<DatabaseColumnAttribute>() is { } column)
                {
                    yield return new DatabaseColumnValue(column.Name, column.IsPrimaryKey, field.GetValue(this));
                }
            }

            foreach (var property in type.GetProperties(DeclaredMembers))
            {
                if (property.GetCustomAttribute<DatabaseColumnAttribute>() is { } column)
                {
                    yield return new DatabaseColumnValue(column.Name, column.IsPrimaryKey, property.GetValue(this));
                }
            }
        }
    }
}

public readonly record struct DatabaseColumnValue(string Name, bool IsPrimaryKey, object Value);
