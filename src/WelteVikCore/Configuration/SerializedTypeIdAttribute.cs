using System.Reflection;

namespace WelteVikCore.Configuration;

/// <summary>
/// The id under which a config type or a telemetry event is stored.
/// </summary>
[AttributeUsage(AttributeTargets.Class)]
public class SerializedTypeIdAttribute(string id) : Attribute
{
    public string Id { get; } = id;

    /// <summary>
    /// The concrete subclasses of TBase in its assembly, by their serialized type id.
    /// </summary>
    public static Dictionary<string, Type> FindTypes<TBase>()
    {
        return typeof(TBase).Assembly.GetTypes()
            .Where(type => !type.IsAbstract && type.IsSubclassOf(typeof(TBase)))
            .Select(type => (type, attribute: type.GetCustomAttribute<SerializedTypeIdAttribute>()))
            .Where(pair => pair.attribute != null)
            .ToDictionary(pair => pair.attribute.Id, pair => pair.type);
    }
}
