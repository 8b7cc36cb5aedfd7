/*
 * Identifies a photo of either a bird entry or a point of interest, with the type field telling
 * which of the other two fields matters. The factory methods fill the unused field with a fixed
 * default: a default GuidebookKey for point-of-interest photos and PointOfInterestEnum.None for
 * bird photos.
 */
using Newtonsoft.Json;
using WelteVik.Generated;
using WelteVikGodot.Core;

namespace BirdGameData.Serialization
{
    /// <summary>
    /// Uniquely identifies a photo in the game, or a photo saved by the user.
    /// </summary>
    public record struct GuidebookPhotoId(
        [property: JsonProperty("type")]
        GuidebookPhotoId.GuidebookPhotoType PhotoType,

        [property: JsonProperty("guidebook_key")]
        GuidebookKey GuidebookKey,

        [property: JsonProperty("point_of_interest")]
        PointOfInterestEnum PointOfInterestEnum
    )
    {
        public enum GuidebookPhotoType
        {
            Bird, PointOfInterest
        }

        public static GuidebookPhotoId PointOfInterest(PointOfInterestEnum config)
        {
            // Filling the unused key with default makes record equality between two
            // point-of-interest photos depend only on the point of interest.
            return new GuidebookPhotoId(GuidebookPhotoType.PointOfInterest, default, config);
        }

        public static GuidebookPhotoId Bird(GuidebookKey key)
        {
            return new GuidebookPhotoId(GuidebookPhotoType.Bird, key, PointOfInterestEnum.None);
        }
    }
}
