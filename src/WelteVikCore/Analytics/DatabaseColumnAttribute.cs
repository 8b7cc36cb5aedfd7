namespace WelteVikCore.Analytics;

/// <summary>
/// Marks a field or property of an analytics row as a column of its table.
/// </summary>
[AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
public class DatabaseColumnAttribute(string name, bool isPrimaryKey) : Attribute
{
    public string Name { get; } = name;
    public bool IsPrimaryKey { get; } = isPrimaryKey;
}
