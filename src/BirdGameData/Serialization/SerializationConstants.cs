using System.IO;
using Godot;

namespace BirdGameData.Serialization;

public static class SerializationConstants
{
    public static string UserRoot => ProjectSettings.GlobalizePath("user://");

    /// <summary>
    /// The folder of the saved photos, made when needed.
    /// </summary>
    public static string PhotoPathRoot => Directory.CreateDirectory(Path.Combine(UserRoot, "Photos")).FullName;

    public static string PhotoPath(string name)
    {
        return Path.Combine(PhotoPathRoot, name + ".json");
    }

    /// <summary>
    /// Stands in for a texture that could not be loaded.
    /// </summary>
    public static readonly Texture2D MissingTexture = new PlaceholderTexture2D();
}
