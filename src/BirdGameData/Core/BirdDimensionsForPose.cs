using Newtonsoft.Json;

namespace BirdGameData.Core
{
    /// <summary>
    /// Where a bird's head and feet sit, relative to its centre, in one pose.
    /// </summary>
    public record struct BirdDimensionsForPose<T>(
        [property: JsonProperty("head_offset")]
        T HeadOffset,
        [property: JsonProperty("foot_offset")]
        T FootOffset,
        [property: JsonProperty("size_multiplier_offset")]
        float SizeMultiplierOffset)
    {
        /// <summary>
        /// Zero for the ends that have no offset of their own.
        /// </summary>
        public T GetOffset(BirdEnd birdEnd)
        {
            return birdEnd switch
            {
                BirdEnd.Head => HeadOffset,
                BirdEnd.Foot => FootOffset,
                _ => default,
            };
        }
    }
}
