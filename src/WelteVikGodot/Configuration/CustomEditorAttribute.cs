namespace WelteVikGodot.Configuration;

/// <summary>
/// The scene that the config editor shows for a config type.
/// </summary>
[AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct)]
public class CustomEditorAttribute(string scenePath) : Attribute
{
    public string ScenePath { get; } = scenePath;
}
