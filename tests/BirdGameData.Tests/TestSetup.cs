using System.Runtime.CompilerServices;
using Godot;
using SixLabors.ImageSharp.PixelFormats;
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
