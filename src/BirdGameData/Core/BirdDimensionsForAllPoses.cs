/*
 * Maps a bird's animation state and facing to a positional offset and a size-multiplier adjustment
 * for one end of the bird. The values come from five per-pose dimension sets read from JSON, and
 * each set resolves a BirdEnd to its own offset. The record is edited through a custom editor
 * scene.
 */
using BirdGameData.Serialization;
using Godot;
using Newtonsoft.Json;
using WelteVikGodot.Configuration;

namespace BirdGameData.Core
{
    [CustomEditor("res://Scenes/ConfigEditor/BirdDimensionsEditor.tscn")]
    public record struct BirdDimensionsForAllPoses(
        [property: JsonProperty("perched_front_back")]
        BirdDimensionsForPose<float> PerchedFrontBack,
        [property: JsonProperty("perched_side")]
        BirdDimensionsForPose<Vector2> PerchedSide,
        [property: JsonProperty("flying_side")]
        BirdDimensionsForPose<Vector2> FlyingSide,
        [property: JsonProperty("sideways")]
        BirdDimensionsForPose<Vector2> Sideways,
        [property: JsonProperty("soaring")]
        BirdDimensionsForPose<float> Soaring)
    {
        /// <summary>
        /// Starts from zero, so any state or direction without a matching branch returns
        /// Vector2.Zero; only one animation branch can apply because animationState holds a single
        /// value.
        /// </summary>
        public Vector2 GetOffset(BirdEnd birdEnd, BirdPoseType bodyDirection, BirdAnimation animationState)
        {
            var offset = Vector2.Zero;
            if (animationState == BirdAnimation.IdleGround)
            {
                if (bodyDirection is BirdPoseType.Left or BirdPoseType.Right)
                {
                    offset = PerchedSide.GetOffset(birdEnd);
                }
                // Front and back perches store only a float, so just Y is set and X stays 0.
                if (bodyDirection is BirdPoseType.Towards or BirdPoseType.Away)
                {
                    offset.Y = PerchedFrontBack.GetOffset(birdEnd);
                }
            }
            if (animationState == BirdAnimation.Sideways)
            {
                if (bodyDirection is BirdPoseType.Left or BirdPoseType.Right)
                {
                    // account for difference while moving right or left
                    offset = Sideways.GetOffset(birdEnd);
                }
            }
            // Flapping uses FlyingSide for every body direction, including Towards and Away.
            if (animationState == BirdAnimation.Flapping)
            {
                offset = FlyingSide.GetOffset(birdEnd);
            }
            // FlyingSide is what animation is based on. When moving left, we need to flip the offsets.
            if (bodyDirection == BirdPoseType.Left && birdEnd != BirdEnd.Right && birdEnd != BirdEnd.Center)
            {
                // Mirrors X for left-facing poses except at the Right and Center ends; for
                // example, a FlyingSide offset of (3, -2) becomes (-3, -2).
                offset.X = -offset.X;
            }
            // Runs after the mirror step, but Soar only ever sets Y, so X is still 0 here.
            if (animationState == BirdAnimation.Soar)
            {
                offset.Y = Soaring.GetOffset(birdEnd);
            }
            return offset;
        }

        /// <summary>
        /// Picks the SizeMultiplierOffset from the same dimension set that GetOffset uses for each
        /// state, returning on the first match.
        /// </summary>
        public float GetSizeMultiplierOffset(BirdAnimation animationState, BirdPose pose)
        {
            if (animationState == BirdAnimation.Soar)
            {
                return Soaring.SizeMultiplierOffset;
            }
            if (animationState == BirdAnimation.IdleGround)
            {
                if (pose.BodyDirection is BirdPoseType.Left or BirdPoseType.Right)
                {
                    return PerchedSide.SizeMultiplierOffset;
                }
                if (pose.BodyDirection is BirdPoseType.Towards or BirdPoseType.Away)
                {
                    return PerchedFrontBack.SizeMultiplierOffset;
                }
            }
            if (animationState == BirdAnimation.Flapping)
            {
                return FlyingSide.SizeMultiplierOffset;
            }

            // Sideways, unmatched directions and other states get no size adjustment.
            return 0;
        }
    }
}
