using Godot;

namespace WelteVikGodot.Core;

/// <summary>
/// Loads resources through ResourceLoader; it decodes nothing.
/// </summary>
public static class SecretResourceLoader
{
    public static T LoadTyped<T>(string path) where T : class
    {
        return ResourceLoader.Load<T>(path);
    }
}
