using Newtonsoft.Json.Linq;
using WelteVikCore.Core;
using WelteVikGodot.Core;

namespace WelteVikCore.Configuration;

/// <summary>
/// Holds the loaded config instances, in load order, and finds them by uid or by type.
/// </summary>
public class ConfigServer
{
    public static ConfigServer Instance { get; } = new();

    private static readonly Dictionary<string, Type> ConfigTypes = SerializedTypeIdAttribute.FindTypes<Config>();

    private readonly List<Config> _instances = [];
    private readonly Dictionary<uint, Config> _instancesByUid = new();

    /// <summary>
    /// Reads config instances grouped by type id, then by uid:
    /// { "BirdSpecies": { "3498930420": { "rarity": "N1Common" } } }.
    /// Replaces whatever was loaded before, then runs the preload step of each instance.
    /// </summary>
    public void LoadFromJson(string json)
    {
        _instances.Clear();
        _instancesByUid.Clear();
        foreach (var (typeId, instances) in JObject.Parse(json))
        {
            var type = TypeFromId(typeId);
            if (type == null)
            {
                LocalClient.Error($"Unknown config type id {typeId}, skipping its instances");
                continue;
            }

            foreach (var (uid, content) in (JObject)instances)
            {
                var config = (Config)content.ToObject(type);
                config.InstanceInfo = config.InstanceInfo with { InstanceId = uint.Parse(uid) };
                _instances.Add(config);
                _instancesByUid[config.Uid()] = config;
            }
        }

        foreach (var preloadable in _instances.OfType<IHasPreloadStep>())
        {
            preloadable.PreloadStep();
        }
    }

    public IEnumerable<T> GetAllInstancesOfType<T>()
    {
        return _instances.OfType<T>();
    }

    public IEnumerable<Config> GetAllInstancesOfTypeNonGeneric(Type type)
    {
        return _instances.Where(type.IsInstanceOfType);
    }

    /// <summary>
    /// Null when no instance has the uid or it is not a T.
    /// </summary>
    public T GetInstance<T>(uint uid) where T : class
    {
        return GetInstanceUntyped(uid) as T;
    }

    public Config GetInstanceUntyped(uint uid)
    {
        return _instancesByUid.GetValueOrDefault(uid);
    }

    public Type TypeFromId(string typeId)
    {
        return ConfigTypes.GetValueOrDefault(typeId);
    }
}
