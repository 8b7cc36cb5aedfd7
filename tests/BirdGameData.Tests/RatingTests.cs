/*
 * Checks how birds in a photo are rated and posed: star rating and photo qualification from size,
 * centring, framing and species, plus framing ratings, screen positions, guidebook poses, offsets
 * per pose, the pose a heading gives against the camera, special pose states and seeded random
 * directions. The pose tests share one camera at the origin and a bird at (0, 5, 10). Pose builds
 * a BirdDirection from a heading and asks it for the pose.
 */
using BirdGameData.Core;
using BirdGameData.Serialization;
using Godot;
using WelteVik.Generated;
using WelteVikCore.Core;
using Xunit;

namespace BirdGameData.Tests;

public class RatingTests
{
    /// <summary>
    /// One species entry with N1Common rarity and a perched front/back size offset of -0.5; with it
    /// loaded, a large centred Mallard rates 1 star where a Robin rates 3.
    /// </summary>
    private const string MallardConfig = """
        { "BirdSpecies": { "3624733572": { "rarity": "N1Common",
            "dimensions": { "perched_front_back": { "head_offset": 0.1, "foot_offset": -0.1, "size_multiplier_offset": -0.5 } } } } }
        """;

    [Fact]
    public void StarsFollowSizeCentreFrameAndSpecies()
    {
        TestSetup.LoadConfig(MallardConfig);
        // Head at 0.48 and feet at 0.52 make the bird 4% of the frame tall: it qualifies but earns
        // no stars.
        var small = Birds.At(new(0.5f, 0.48f), new(0.5f, 0.52f), new(0.5f, 0.5f), species: BirdSpeciesEnum.Robin);

        Assert.Equal(3, Birds.CentredAndLarge(BirdSpeciesEnum.Robin).StarRating(false));
        Assert.Equal(1, Birds.CentredAndLarge(BirdSpeciesEnum.Mallard).StarRating(false));
        Assert.Equal((0, true), (small.StarRating(false), small.QualifiesForPhoto()));
        Assert.Equal((0, false), (Birds.OffTheFrame().StarRating(false), Birds.OffTheFrame().QualifiesForPhoto()));
        // Off the frame, the unversioned format still qualifies and rates 1 star when StarRating
        // gets true.
        var unversioned = Birds.OffTheFrame(BirdDescription.FormatVersion.Unversioned);
        Assert.Equal((1, true), (unversioned.StarRating(true), unversioned.QualifiesForPhoto()));
    }

    [Fact]
    public void FramingPoseAndScreenPositionsFollowThePercents()
    {
        // A head above the top edge, with feet and centre inside, gives 2/3; fully inside gives 1
        // and fully outside gives 0.
        var headOut = Birds.At(new(0.5f, -0.1f), new(0.5f, 0.75f), new(0.5f, 0.4f));
        Assert.Equal((1f, 2f / 3f, 0f), (Birds.CentredAndLarge().CalculateFramingRating(), headOut.CalculateFramingRating(),
            Birds.OffTheFrame().CalculateFramingRating()));
        // A centre of (0.5, 0.5) in a 1600x900 rect starting at (100, 0) maps to (100 + 800, 0 +
        // 450) = (900, 450).
        Assert.Equal(new Vector2(900, 450), Birds.CentredAndLarge().CenterScreenPosition(new Rect2(new Vector2(100, 0), new Vector2(1600, 900))));

        // Flying, or an Above body, gives InFlight; otherwise Left gives the side view, Towards
        // the front view and Away the behind view.
        GuidebookPose PoseOf(BirdPoseType body, bool isFlying = false) =>
            (Birds.CentredAndLarge() with { Pose = new BirdPose(body, body, 0, 0), IsFlying = isFlying }).CalculateGuidebookPose();
        Assert.Equal([GuidebookPose.InFlight, GuidebookPose.InFlight, GuidebookPose.PerchedSideView, GuidebookPose.PerchFrontView, GuidebookPose.PerchBehindView],
            [PoseOf(BirdPoseType.Towards, true), PoseOf(BirdPoseType.Above), PoseOf(BirdPoseType.Left), PoseOf(BirdPoseType.Towards), PoseOf(BirdPoseType.Away)]);
    }

    [Fact]
    public void OffsetsMirrorForLeftFacingBirdsAndSoaringSetsOnlyHeight()
    {
        var dimensions = new BirdDimensionsForAllPoses(new(0.1f, -0.1f, -0.5f), new(new Vector2(0.2f, 0.3f), new Vector2(-0.1f, -0.4f), 0.25f),
            default, default, new(0.5f, -0.5f, 0.2f));

        Assert.Equal(new Vector2(0.2f, 0.3f), dimensions.GetOffset(BirdEnd.Head, BirdPoseType.Right, BirdAnimation.IdleGround));
        // A Left pose mirrors the x of the side head offset, and Center gives zero here.
        Assert.Equal(new Vector2(-0.2f, 0.3f), dimensions.GetOffset(BirdEnd.Head, BirdPoseType.Left, BirdAnimation.IdleGround));
        Assert.Equal(Vector2.Zero, dimensions.GetOffset(BirdEnd.Center, BirdPoseType.Left, BirdAnimation.IdleGround));
        // Towards turns the first set's 0.1 into a height only: (0, 0.1).
        Assert.Equal(new Vector2(0, 0.1f), dimensions.GetOffset(BirdEnd.Head, BirdPoseType.Towards, BirdAnimation.IdleGround));
        // Soar gives only a height, even for a Left pose.
        Assert.Equal(new Vector2(0, -0.5f), dimensions.GetOffset(BirdEnd.Foot, BirdPoseType.Left, BirdAnimation.Soar));
        // The size offset for a Left pose comes from the side set, 0.25.
        Assert.Equal(0.25f, dimensions.GetSizeMultiplierOffset(BirdAnimation.IdleGround, new BirdPose(BirdPoseType.Left, BirdPoseType.Left, 0, 0)));
    }

    /// <summary>
    /// Camera at the origin with only its basis X set; the bird sits 5 up and 10 along z.
    /// </summary>
    private static readonly Camera3D Camera = new() { GlobalPosition = new Vector3(0, 0, 0), GlobalBasis = new Basis { X = new Vector3(1, 0, 0) } };
    private static readonly Vector3 BirdInFront = new(0, 5, 10);

    /// <summary>
    /// The 10 and 5 come back as the last two values of the pose in the head-turn check.
    /// </summary>
    private static BirdPose Pose(float heading, SpecialPoseState state = SpecialPoseState.None, float headTurn = 0, bool faceMovement = false) =>
        new BirdDirection(heading, headTurn, 10).CalculatePose(Camera, BirdInFront, state, 5, faceMovement);

    [Fact]
    public void PoseComesFromTheHeadingAgainstTheLineOfSight()
    {
        // Heading π/2 faces the camera, -π/2 faces away, 0 gives Right and π gives Left.
        Assert.Equal(BirdPoseType.Towards, Pose(Mathf.Pi / 2).BodyDirection);
        Assert.Equal(BirdPoseType.Away, Pose(-Mathf.Pi / 2).BodyDirection);
        Assert.Equal(BirdPoseType.Right, Pose(0).BodyDirection);
        Assert.Equal(BirdPoseType.Left, Pose(Mathf.Pi).BodyDirection);
        // A head turn of π points the head Away, unless faceMovement keeps it with the body.
        Assert.Equal(new BirdPose(BirdPoseType.Towards, BirdPoseType.Away, 10, 5), Pose(Mathf.Pi / 2, headTurn: Mathf.Pi));
        Assert.Equal(BirdPoseType.Towards, Pose(Mathf.Pi / 2, headTurn: Mathf.Pi, faceMovement: true).HeadDirection);
    }

    [Fact]
    public void SpecialPoseStatesTurnTheBirdSideways()
    {
        // Sideways turns a heading of 0.3 to Right and one of 2.8 to Left, with head and body
        // together.
        Assert.Equal(new BirdPose(BirdPoseType.Right, BirdPoseType.Right, 55, -40), Pose(0.3f, SpecialPoseState.Sideways));
        Assert.Equal(new BirdPose(BirdPoseType.Left, BirdPoseType.Left, 55, 50), Pose(2.8f, SpecialPoseState.Sideways));

        // LeftAndRightOnly turns a body 0.2 short of facing the camera to Right, while the head
        // stays Towards unless faceMovement is set.
        var nearlyTowards = Mathf.Pi / 2 - 0.2f;
        Assert.Equal((BirdPoseType.Right, BirdPoseType.Towards), (Pose(nearlyTowards, SpecialPoseState.LeftAndRightOnly).BodyDirection,
            Pose(nearlyTowards, SpecialPoseState.LeftAndRightOnly).HeadDirection));
        Assert.Equal(BirdPoseType.Right, Pose(nearlyTowards, SpecialPoseState.LeftAndRightOnly, faceMovement: true).HeadDirection);
    }

    [Fact]
    public void RandomDirectionsRepeatForTheSameSeed()
    {
        // Draws 200 directions from a seeded NoiseBasedRng. The same seed repeats the list and
        // another seed changes it; all 200 differ, and each stays in range: body [0, 2π), head [0,
        // π/2), tilt [-30, 30).
        List<BirdDirection> Draw(int seed)
        {
            var rng = new NoiseBasedRng(seed);
            return Enumerable.Range(0, 200).Select(_ => BirdDirection.FromRandom(rng)).ToList();
        }

        var directions = Draw(5);
        Assert.Equal(directions, Draw(5));
        Assert.NotEqual(directions, Draw(6));
        Assert.Equal(200, directions.Distinct().Count());
        Assert.All(directions, d => Assert.True(d.RawBodyDirectionAngleDegrees is >= 0 and < 2 * Mathf.Pi
            && d.HeadRelativeDirection is >= 0 and < Mathf.Pi / 2 && d.HeadTiltDegrees is >= -30 and < 30));
    }
}
