using System;
using WelteVik.Generated;

namespace BirdGameData.Serialization;

/// <summary>
/// A setting shown in the settings menu: its tab, and the localization keys of its name and
/// description.
/// </summary>
[AttributeUsage(AttributeTargets.Property | AttributeTargets.Field)]
public class DynamicSettingAttribute(
    SettingsCategoryType category,
    LocalizationTableIds name,
    LocalizationTableIds description,
    bool requiresRestart) : Attribute
{
    public SettingsCategoryType Category { get; } = category;
    public LocalizationTableIds Name { get; } = name;
    public LocalizationTableIds Description { get; } = description;
    public bool RequiresRestart { get; } = requiresRestart;
}
