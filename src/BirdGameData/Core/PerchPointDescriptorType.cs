/*
 * Perch point descriptor kinds: a wildcard, or one of two resource types.
 */
namespace BirdGameData.Core;

public enum PerchPointDescriptorType
{
    Wildcard, PerchPointTypeResource, SeedTypeResource
}
