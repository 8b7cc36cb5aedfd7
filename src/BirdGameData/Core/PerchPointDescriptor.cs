namespace BirdGameData.Core;

/// <summary>
/// Names what a perch point comes from: the kind of descriptor and the uid of its config.
/// </summary>
public readonly record struct PerchPointDescriptor(PerchPointDescriptorType Type, uint Uid);
