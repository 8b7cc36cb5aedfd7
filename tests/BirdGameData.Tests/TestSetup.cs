using System.Runtime.CompilerServices;
using BirdGameData.Core;
using BirdGameData.Serialization;
using Godot;
using SixLabors.ImageSharp.PixelFormats;
using WelteVik.Generated;
using WelteVikCore.Configuration;
using Xunit;

// ConfigServer, PhotographDb and the analytics id counters are static.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace BirdGameData.Tests;

internal static class TestSetup
{
    /// <summary>
    /// user:// goes to a fresh folder of the test run, not to the user's own data.
    /// </summary>
    [ModuleInitializer]
    internal static void UseTemporaryUserFolder()
    {
        Environment.SetEnvironmentVariable("XDG_DATA_HOME", Directory.CreateTempSubdirectory("birdgame-tests").FullName);
    }

    /// <summary>
    /// Loads config the way a game's config file is written: { "TypeId": { "uid": { ... } } }.
    /// </summary>
    internal static void LoadConfig(string json)
    {
        LocalizedStringReference.CurrentLocale = WelteVik.Generated.LocaleEnum.English;
        ConfigServer.Instance.LoadFromJson(json);
    }

    /// <summary>
    /// Writes a file under user:// and gives its user:// path.
    /// </summary>
    internal static string WriteUserFile(string name, byte[] content)
    {
        var path = "user://" + name;
        var fullPath = ProjectSettings.GlobalizePath(path);
        Directory.CreateDirectory(Path.GetDirectoryName(fullPath)!);
        File.WriteAllBytes(fullPath, content);
        return path;
    }

    /// <summary>
    /// A PNG under user:// whose pixel (x, y) is (10x, 20y, x + y, 255).
    /// </summary>
    internal static string WriteUserPng(string name, int width, int height)
    {
        using var png = new SixLabors.ImageSharp.Image<Rgba32>(width, height);
        for (var x = 0; x < width; x++)
            for (var y = 0; y < height; y++)
                png[x, y] = new Rgba32((byte)(10 * x), (byte)(20 * y), (byte)(x + y), 255);
        var stream = new MemoryStream();
        SixLabors.ImageSharp.ImageExtensions.SaveAsPng(png, stream);
        return WriteUserFile(name, stream.ToArray());
    }

    internal static Image LoadImage(string path)
    {
        return ResourceLoader.Load<Texture2D>(path)!.GetImage()!;
    }

    /// <summary>
    /// What the action logs to standard output and standard error.
    /// </summary>
    internal static string CaptureLog(Action action)
    {
        var (output, error) = (Console.Out, Console.Error);
        var log = new StringWriter();
        Console.SetOut(log);
        Console.SetError(log);
        try
        {
            action();
        }
        finally
        {
            Console.SetOut(output);
            Console.SetError(error);
        }

        return log.ToString();
    }
}

internal static class Birds
{
    internal static readonly BirdPose FacingCamera = new(BirdPoseType.Towards, BirdPoseType.Towards, 0, 0);

    /// <summary>
    /// A perched bird in a photo, placed by its head, feet and centre as fractions of the frame.
    /// </summary>
    internal static BirdDescription At(Vector2 head, Vector2 feet, Vector2 center,
        BirdDescription.FormatVersion version = BirdDescription.FormatVersion.HasFeetAndHeadPercents,
        BirdSpeciesEnum species = BirdSpeciesEnum.Mallard)
    {
        return new BirdDescription(version, species, BirdAnimation.IdleGround, false, new Vector3(1, 2, 3), true, FacingCamera,
            false, false, center, feet, head, new BirdInstanceId(7, 42), 0, false);
    }

    internal static BirdDescription CentredAndLarge(BirdSpeciesEnum species = BirdSpeciesEnum.Mallard) =>
        At(new Vector2(0.5f, 0.25f), new Vector2(0.5f, 0.75f), new Vector2(0.5f, 0.5f), species: species);

    internal static BirdDescription OffTheFrame(BirdDescription.FormatVersion version = BirdDescription.FormatVersion.HasFeetAndHeadPercents) =>
        At(new Vector2(1.2f, 0.25f), new Vector2(1.2f, 0.75f), new Vector2(1.2f, 0.5f), version);
}
