#nullable enable
namespace WelteVikCore.Core;

/// <summary>
/// The localization keys of an enum value's name and description.
/// </summary>
[AttributeUsage(AttributeTargets.Field)]
public class EnumDescriptiveNameAttribute(string nameKey, string? descriptionKey) : Attribute
{
    public string NameKey { get; } = nameKey;
    public string? DescriptionKey { get; } = descriptionKey;
}
