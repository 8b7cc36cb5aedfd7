// Stand-in for the Godot engine's C# API (GodotSharp): errors, the OS name, project paths and the
// resource loader, with Godot's names and signatures, working on this machine's file system.
using SixLabors.ImageSharp.PixelFormats;

namespace Godot;

public enum Error
{
    Ok = 0,
    FileCantWrite = 13,
    InvalidData = 30,
}

public static class OS
{
    /// <summary>
    /// This machine's OS under Godot's names.
    /// </summary>
    public static string GetName()
    {
        if (OperatingSystem.IsWindows())
            return "Windows";
        if (OperatingSystem.IsMacOS())
            return "macOS";
        return "Linux";
    }
}

public static class ProjectSettings
{
    /// <summary>
    /// res:// is the program's folder; user:// is the game's folder in the user's data folder.
    /// Other paths are returned as they are.
    /// </summary>
    public static string GlobalizePath(string path)
    {
        if (path.StartsWith("res://"))
            return Path.Combine(AppContext.BaseDirectory, path["res://".Length..]);
        if (path.StartsWith("user://"))
            return Path.Combine(UserDataFolder(), path["user://".Length..]);
        return path;
    }

    private static string UserDataFolder()
    {
        var dataHome = Environment.GetEnvironmentVariable("XDG_DATA_HOME");
        if (string.IsNullOrEmpty(dataHome))
            dataHome = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".local", "share");
        return Path.Combine(dataHome, "godot", "app_userdata", "BirdGame");
    }
}

public class Resource
{
    public string ResourcePath { get; set; } = string.Empty;
}

public static class ResourceLoader
{
    private static readonly string[] ImageExtensions = [".png", ".webp", ".jpg", ".jpeg"];

    /// <summary>
    /// Images load into a Texture2D; any other file gives a Resource of T that names its path.
    /// Null when there is no such file.
    /// </summary>
    public static T? Load<T>(string path) where T : class
    {
        var fullPath = ProjectSettings.GlobalizePath(path);
        if (!File.Exists(fullPath))
            return null;

        Resource resource;
        if (ImageExtensions.Contains(Path.GetExtension(fullPath).ToLowerInvariant()))
            resource = new Texture2D { Image = new Image(SixLabors.ImageSharp.Image.Load<Rgba32>(fullPath)) };
        else
            resource = (Resource)Activator.CreateInstance(typeof(T))!;
        resource.ResourcePath = path;
        return resource as T;
    }
}
