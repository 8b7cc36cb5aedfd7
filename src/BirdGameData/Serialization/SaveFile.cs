using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using WelteVikCore.Serialization;

namespace BirdGameData.Serialization;

/// <summary>
/// A player's save: the film roll and the guidebook entries, keyed by GuidebookKey.Serialized().
/// </summary>
public class SaveFile
{
    [JsonProperty("film")]
    public SerializedFilm Film { get; init; } = new();

    [JsonProperty("guidebook")]
    public Dictionary<string, SerializedGuidebookEntry> GuidebookEntries { get; init; } = new();

    /// <summary>
    /// The photo files that the film and the guidebook use, named as GetFilesAt lists them.
    /// </summary>
    public IEnumerable<string> GetAllUsedPhotoFileNames()
    {
        return Film.AllPhotoNames()
            .Concat(GuidebookEntries.Values.Select(entry => entry.FileName))
            .Select(name => name + ".json");
    }
}
