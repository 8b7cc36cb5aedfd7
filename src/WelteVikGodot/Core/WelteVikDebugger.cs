namespace WelteVikGodot.Core;

/// <summary>
/// Base of the classes that hold debug values.
/// </summary>
public abstract class WelteVikDebugger
{
}

/// <summary>
/// The name under which a debug value is set.
/// </summary>
[AttributeUsage(AttributeTargets.Property | AttributeTargets.Field)]
public class DebugValueAttribute(string name) : Attribute
{
    public string Name { get; } = name;
}
