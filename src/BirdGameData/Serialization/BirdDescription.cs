/*
 * Describes a bird caught in a photo, stored as JSON with snake_case keys, and scores how well it
 * was shot. Head, feet and center are kept as fractions of the frame. Size and center ratings are
 * computed from those fractions and cached in private fields that are written to JSON too.
 * StarRating uses a threshold algorithm for unversioned data and a weighted-power algorithm
 * otherwise, clamping both to 0–3. A wrapper nests the description under "metadata" and resolves
 * its species lazily.
 */
using System;
using BirdGameData.Core;
using Godot;
using Newtonsoft.Json;
using WelteVik.Generated;
using WelteVikGodot.Core;

#nullable enable
namespace BirdGameData.Serialization;

public record struct BirdDescription(
    [property: JsonProperty("version")]
    BirdDescription.FormatVersion Version,
    [property: JsonProperty("bird_species")]
    BirdSpeciesEnum Species,
    [property: JsonProperty("animation_state")]
    BirdAnimation Animation, 
    [property: JsonProperty("is_flying")]
    bool IsFlying, 
    [property: JsonProperty("bird_position")]
    Vector3 BirdGlobalPosition, 
    [property: JsonProperty("is_lifer")]
    bool IsLifer, 
    [property: JsonProperty("pose")]
    BirdPose Pose, 
    [property: JsonProperty("is_shiny")]
    bool IsShiny, 
    [property: JsonProperty("is_first_shiny")]
    bool IsFirstShiny, 
    [property: JsonProperty("center_position_percent")]
    Vector2 CenterScreenPercent,
    [property: JsonProperty("feet_position_percent")]
    Vector2 FeetPositionPercent,
    [property: JsonProperty("head_position_percent")]
    Vector2 HeadPositionPercent,
    [property: JsonProperty("bird_instance_id")]
    BirdInstanceId BirdInstanceId,
    [property: JsonProperty("repeat_count")]
    int RepeatCount,
    [property: JsonProperty("has_at_least_one_entry")]
    bool HasAtLeastOneEntryInGuidebook
)
{
    /// <summary>
    /// Unversioned is the default 0, which is also what a missing "version" key deserializes to.
    /// Unversioned data skips the in-frame check and uses StarAlgorithm1.
    /// </summary>
    public enum FormatVersion
    {
        Unversioned = 0,
        HasFeetAndHeadPercents = 1,
    }

    /// <summary>
    /// Newtonsoft serializes these private fields because of JsonProperty, so a saved value is read
    /// back instead of being recomputed.
    /// </summary>
    [JsonProperty("center_rating")]
    private float? _savedCenterRating;
    [JsonProperty("size_rating")]
    private float? _savedSizeRating;

    /// <summary>
    /// Gives the share of the three points inside the unit rect: head and center inside with feet
    /// outside gives 2/3.
    /// </summary>
    public float CalculateFramingRating()
    {
        var percentRegion = new Rect2(Vector2.Zero, Vector2.One);
        return ((percentRegion.Contains(HeadPositionPercent) ? 1.0f : 0.0f) +
                (percentRegion.Contains(FeetPositionPercent) ? 1.0f : 0.0f) +
                (percentRegion.Contains(CenterScreenPercent) ? 1.0f : 0.0f)) / 3.0f;
    }
    
    /// <summary>
    /// Head (0.5, 0.3) and feet (0.5, 0.6) with a species offset of 0 give a height of 0.3.
    /// </summary>
    public float CalculateOnScreenHeightPercent()
    {
        var birdSpecies = Species.ReadOrDefault();
        var birdSizeMultiplier = 1.0f + birdSpecies.Dimensions.GetSizeMultiplierOffset(Animation, Pose);
        return (FeetPositionPercent - HeadPositionPercent).Length() * birdSizeMultiplier;
    }

    /// <summary>
    /// Divides by 0.45, so a height of 0.45 rates 1.0 and larger birds rate above 1. A height of
    /// 0.3 rates about 0.667.
    /// </summary>
    public float CalculateSizeRating()
    {
        _savedSizeRating ??= CalculateOnScreenHeightPercent() / NeedForOptimalStarRating;
        return _savedSizeRating.Value;
    }
    /// <summary>
    /// Gives 0.1 of slack around the center, then doubles the remaining distance. A bird dead
    /// center rates 1.2, and one at (0.8, 0.5) rates 1 − (0.3 − 0.1)·2 = 0.6.
    /// </summary>
    public float CalculateCenterRating()
    {
        if (_savedCenterRating == null)
        {
            var screenCenter = new Vector2(0.5f, 0.5f);
            var birdHalfWidthPercentOffset = 0.1f;
            var centerPenalty = (CenterScreenPercent - screenCenter).Length() - birdHalfWidthPercentOffset;
            _savedCenterRating = 1.0f - centerPenalty * 2.0f;
        }
        return _savedCenterRating.Value;
    }

    /// <summary>
    /// A bird that is not flying but faces Above is logged and counted as in flight. Any body
    /// direction not handled below maps to Unknown.
    /// </summary>
    public GuidebookPose CalculateGuidebookPose()
    {
        if (IsFlying)
        {
            return GuidebookPose.InFlight;
        }
        if (Pose.BodyDirection == BirdPoseType.Above)
        {
            LocalClient.Error($"Bird was not flying but was in Above pose, so we count it as flying");
            return GuidebookPose.InFlight;
        }
        if (Pose.BodyDirection is 
            BirdPoseType.Left or 
            BirdPoseType.Right)
        {
            return GuidebookPose.PerchedSideView;
        }
        if (Pose.BodyDirection == BirdPoseType.Towards)
        {
            return GuidebookPose.PerchFrontView;
        }
        if (Pose.BodyDirection == BirdPoseType.Away)
        {
            return GuidebookPose.PerchBehindView;
        }
        return GuidebookPose.Unknown;
    }

    /// <summary>
    /// A size rating of 0.05 means an on-screen height of about 0.0225 of the frame.
    /// </summary>
    public bool QualifiesForPhoto()
    {
        return CalculateSizeRating() >= 0.05 && 
            IsInFrame(CenterScreenPercent);
    }

    private bool IsInFrame(Vector2 percent)
    {
        // Old data lacks reliable percents, so every point counts as in frame. Otherwise the
        // bounds are exclusive, so exactly 0 or 1 is out.
        if (Version == FormatVersion.Unversioned) { return true; }
        
        return percent.X > 0 && 
               percent.X < 1.0f && 
               percent.Y > 0 && 
               percent.Y < 1.0f;
    }
    
    /// <summary>
    /// The clamp matters mainly for StarAlgorithm1, which can return below 0 or above 3.
    /// </summary>
    public int StarRating(bool shouldLogDetails)
    {
        int result;
        if (Version == FormatVersion.Unversioned)
        {
            if (shouldLogDetails)
            {
                LocalClient.Print("This is an old photo, using the old rating system");
            }
            result = StarAlgorithm1();
        }
        else
        {
            result = StarAlgorithm2(shouldLogDetails);
        }
        return Math.Clamp(result, 0, 3);
    }

    private const float NeedForOptimalStarRating = 0.45f;
    
    /// <summary>
    /// Size is clamped to 1 but center is not, so a center above 1 can lift the product. Size 0.8
    /// gives 0.8^1.65 ≈ 0.69; with center and pose at 1 that makes 2 stars. A negative center
    /// rating makes the power NaN, which fails every threshold and yields 0. The 0.07 exponent
    /// leaves pose with little weight.
    /// </summary>
    private int StarAlgorithm2(bool shouldLogDetails)
    {
        var sizeRaw = Math.Clamp(CalculateSizeRating(), 0, 1);
        var centerRaw = CalculateCenterRating();
        var sizePower = 1.65f;
        var centerPower = 1.25f;
        var posePower = 0.07f;
        var sizeWeighted = MathF.Pow(sizeRaw, sizePower);
        var centerWeighted = MathF.Pow(centerRaw, centerPower);
        var poseWeighted = MathF.Pow(Pose.GetPoseRating(), posePower);
        var combinedWeighted = sizeWeighted * centerWeighted * poseWeighted;
        if (shouldLogDetails)
        {
            LocalClient.Print($"Raw: s{sizeRaw} c{centerRaw} p{Pose.GetPoseRating()}");
            LocalClient.Print($"Weighted: s{sizeWeighted} c{centerWeighted} p{poseWeighted}");
            LocalClient.Print($"{(int)(combinedWeighted * 100)}%");
        }
        
        if (combinedWeighted >= 0.9f)
        {
            return 3;
        }
        if (combinedWeighted > 0.5f)
        {
            return 2;
        }
        if (combinedWeighted > 0.08)
        {
            return 1;
        }
        
        return 0;
    }
    
    /// <summary>
    /// Returns 0 below a size of 0.2 and 3 when size and center both exceed 1. Otherwise it starts
    /// at 1 and adds or removes a star per threshold. Size 0.9, center 1.1 and pose 1 give 4, which
    /// StarRating clamps to 3.
    /// </summary>
    private int StarAlgorithm1()
    {
        var result = 1;
        
        var size = CalculateSizeRating();
        if (size < 0.2f)
        {
            return 0;
        }
        var center = CalculateCenterRating();

        if (size > 1.0f && 
            center > 1.0f)
        {
            return 3;
        }
        
        if (size < 0.4f)
        {
            result--;
        }
        if (size < 0.25f)
        {
            result--;
        }
        if (center < 0.5f)
        {
            result--;
        }
        if (center > 1.0f)
        {
            result++;
        }
        if (size > 0.8f)
        {
            result++;
        }
        if (size > 1.0f)
        {
            result++;
        }
        if (Pose.GetPoseRating() >= 1.0f)
        {
            result++;
        }
        return result;
    }

    /// <summary>
    /// These three helpers map the stored fractions into the given rect.
    /// </summary>
    public Vector2 CenterScreenPosition(Rect2 aspectRatioRect)
    {
        return PercentToScreen(aspectRatioRect, CenterScreenPercent);
    }
    public Vector2 FeetScreenPosition(Rect2 aspectRatioRect)
    {
        return PercentToScreen(aspectRatioRect, FeetPositionPercent);
    }
    public Vector2 HeadScreenPosition(Rect2 aspectRatioRect)
    {
        return PercentToScreen(aspectRatioRect, HeadPositionPercent);
    }

    private static Vector2 PercentToScreen(Rect2 aspectRatioRect, Vector2 percent)
    {
        // X is scaled by the rect width and Y by its height. Percent (0.5, 0.5) in a rect at
        // (100, 0) sized 1600×900 maps to (900, 450).
        return percent * aspectRatioRect.Size + aspectRatioRect.Position;
    }

    public float TotalSizeAndCenterRating()
    {
        return CalculateCenterRating() + CalculateSizeRating();
    }
}
/// <summary>
/// The description is nested under the "metadata" key.
/// </summary>
public record struct BirdDescriptionWrapper(
    [property: JsonProperty("metadata")]
    BirdDescription Description
)
{
    /// <summary>
    /// Has no JsonProperty, so it is not serialized.
    /// </summary>
    private BirdSpecies? _species;

    [JsonIgnore]
    public BirdSpecies? BirdSpecies
    {
        get
        {
            // A null Read result is stored back as null, so Read runs again on every access until
            // it succeeds. The fallback from ReadOrDefault is never cached.
            var species = _species ??= Description.Species.Read();
            if (species == null)
            {
                LocalClient.Error($"Failed to load bird at uid: {Description.Species}");
                return Description.Species.ReadOrDefault();
            }
            return species;
        }
    }
}
