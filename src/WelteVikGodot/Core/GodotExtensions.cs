using Godot;

namespace WelteVikGodot.Core;

public static class GodotExtensions
{
    /// <summary>
    /// As Godot's HasPoint: the start edges are inside, the end edges outside.
    /// </summary>
    public static bool Contains(this Rect2 rect, Vector2 point)
    {
        var end = rect.Position + rect.Size;
        return point.X >= rect.Position.X && point.Y >= rect.Position.Y && point.X < end.X && point.Y < end.Y;
    }

    /// <summary>
    /// The pixels bottom row first, each as B, G, R, A. Converts and flips the image itself.
    /// </summary>
    public static byte[] GetBgraBytesOfFlippedImage(this Image image)
    {
        image.Convert(Image.Format.Rgba8);
        image.FlipY();
        var bytes = image.GetData();
        for (var i = 0; i < bytes.Length; i += 4)
        {
            (bytes[i], bytes[i + 2]) = (bytes[i + 2], bytes[i]);
        }

        return bytes;
    }
}
