/*
 * Holds a photograph in the shape it is saved to JSON, with read-only properties set by the
 * constructor, and turns it back into a live Photograph: the WebP image is decoded, then the
 * birds, points of interest and player names are copied in.
 */
using BirdGameData.Serialization;
using Newtonsoft.Json;

namespace BirdGameData.GuidebookEntries;

/// <summary>
/// A photograph as saved to its JSON file.
/// </summary>
public class SerializedPhotograph(
    SerializedImage image,
    PhotoData metadata,
    BirdDescriptionWrapper[] birds,
    PointOfInterestDescription[] pointsOfInterest,
    string[] players)
{
    [JsonProperty("image")]
    public SerializedImage Image { get; } = image;

    [JsonProperty("metadata")]
    public PhotoData Metadata { get; } = metadata;

    [JsonProperty("birds")]
    public BirdDescriptionWrapper[] Birds { get; } = birds;

    [JsonProperty("points_of_interest")]
    public PointOfInterestDescription[] PointsOfInterest { get; } = pointsOfInterest;

    [JsonProperty("players")]
    public string[] Players { get; } = players;

    public Photograph CreatePhotograph(string fileName)
    {
        // The file name is not among the saved properties, so the caller supplies it.
        var photograph = new Photograph(Image.ToImage(), Metadata, fileName);
        photograph.AddSeveralBirds(Birds);
        photograph.PointsOfInterest.AddRange(PointsOfInterest);
        photograph.Players.AddRange(Players);
        return photograph;
    }
}
