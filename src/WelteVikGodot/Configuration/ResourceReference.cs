using Godot;
using Newtonsoft.Json;
using WelteVikGodot.Core;

namespace WelteVikGodot.Configuration;

/// <summary>
/// The path of a resource, as configs store it; a new reference has no path and loads nothing.
/// </summary>
public class ResourceReference<T> where T : Resource
{
    private CachedResource<T> _cachedResource;

    [JsonProperty("path")]
    public string Path { get; set; } = string.Empty;

    [JsonIgnore]
    public CachedResource<T> CachedResource => _cachedResource ??= new CachedResource<T>(Path);
}

/// <summary>
/// Loads the resource through ResourceLoader on first use and keeps it. A resource that fails to
/// load is tried again on the next call.
/// </summary>
public class CachedResource<T>(string path) where T : Resource
{
    private T _resource;

    public T GetOrLoadOrNull()
    {
        if (_resource == null && !string.IsNullOrEmpty(path))
        {
            _resource = ResourceLoader.Load<T>(path);
        }

        return _resource;
    }

    /// <summary>
    /// As GetOrLoadOrNull, and logs an error when the resource can't be loaded.
    /// </summary>
    public T GetOrLoad()
    {
        var resource = GetOrLoadOrNull();
        if (resource == null)
        {
            LocalClient.Error($"Failed to load {typeof(T).Name} at '{path}'");
        }

        return resource;
    }
}
