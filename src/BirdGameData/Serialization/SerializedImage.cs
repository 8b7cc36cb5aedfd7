/*
 * Keeps an image as WebP bytes under the JSON key "webp", encoding it with SerializeWebP and
 * decoding it with ToImage.
 */
using Godot;
using Newtonsoft.Json;
using WelteVikGodot.Core;

namespace BirdGameData.Serialization;

/// <summary>
/// An image kept in JSON as WebP bytes.
/// </summary>
public class SerializedImage
{
    [JsonProperty("webp")]
    public byte[] WebP { get; init; } = [];

    public static SerializedImage SerializeWebP(Image image)
    {
        return new SerializedImage { WebP = image.SaveWebpToBuffer() };
    }

    public Image ToImage()
    {
        var image = new Image();
        var error = image.LoadWebpFromBuffer(WebP);
        // A failed decode is logged, and the new, empty Image is still returned.
        if (error != Error.Ok)
        {
            LocalClient.Error("Failed to read a WebP image: ", error);
        }

        return image;
    }
}
