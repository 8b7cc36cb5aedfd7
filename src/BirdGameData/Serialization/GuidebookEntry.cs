/*
 * A guidebook slot; ToSerialized keeps only the photo's file name and the star count, dropping
 * HasData.
 */
using WelteVikCore.Serialization;

namespace BirdGameData.Serialization;

public readonly record struct GuidebookEntry(bool HasData, Photograph Photograph, int StarCount)
{
    public SerializedGuidebookEntry ToSerialized()
    {
        return new SerializedGuidebookEntry(Photograph.DesiredFileName, StarCount);
    }
}
