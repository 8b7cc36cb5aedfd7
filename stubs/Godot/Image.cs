// Stand-in for the Godot engine's C# API (GodotSharp): images and textures, whose pixels and
// encodings hand on to SixLabors.ImageSharp.
using SixLabors.ImageSharp;
using SixLabors.ImageSharp.Formats.Webp;
using SixLabors.ImageSharp.PixelFormats;
using SixLabors.ImageSharp.Processing;

namespace Godot;

/// <summary>
/// Pixels are kept as 8-bit RGBA; a new Image is empty (0 by 0).
/// </summary>
public class Image : Resource
{
    public enum Format
    {
        Rgba8 = 5,
    }

    private Image<Rgba32>? _pixels;

    public Image()
    {
    }

    internal Image(Image<Rgba32> pixels)
    {
        _pixels = pixels;
    }

    public int GetWidth() => _pixels?.Width ?? 0;

    public int GetHeight() => _pixels?.Height ?? 0;

    public void CopyFrom(Image src)
    {
        _pixels = src._pixels?.Clone();
    }

    /// <summary>
    /// Only RGBA8 is kept by this stand-in.
    /// </summary>
    public void Convert(Format format)
    {
        if (format != Format.Rgba8)
            throw new NotSupportedException($"The stand-in keeps images as {Format.Rgba8} only, not {format}");
    }

    public void FlipY()
    {
        _pixels?.Mutate(context => context.Flip(FlipMode.Vertical));
    }

    /// <summary>
    /// The raw pixels, row by row from the top, 4 bytes (R, G, B, A) a pixel.
    /// </summary>
    public byte[] GetData()
    {
        var data = new byte[GetWidth() * GetHeight() * 4];
        _pixels?.CopyPixelDataTo(data);
        return data;
    }

    public Error SavePng(string path)
    {
        try
        {
            _pixels!.SaveAsPng(ProjectSettings.GlobalizePath(path));
            return Error.Ok;
        }
        catch (IOException)
        {
            return Error.FileCantWrite;
        }
    }

    public byte[] SaveWebpToBuffer(bool lossy = false, float quality = 0.75f)
    {
        using var stream = new MemoryStream();
        _pixels!.SaveAsWebp(stream, new WebpEncoder
        {
            FileFormat = lossy ? WebpFileFormatType.Lossy : WebpFileFormatType.Lossless,
            Quality = (int)(quality * 100),
        });
        return stream.ToArray();
    }

    public Error LoadWebpFromBuffer(byte[] buffer)
    {
        try
        {
            _pixels = SixLabors.ImageSharp.Image.Load<Rgba32>(buffer, new WebpDecoder());
            return Error.Ok;
        }
        catch (ImageFormatException)
        {
            return Error.InvalidData;
        }
    }
}

public class Texture2D : Resource
{
    internal Image? Image { get; init; }

    public Image? GetImage() => Image;
}

/// <summary>
/// A texture with no image, standing in for missing art.
/// </summary>
public class PlaceholderTexture2D : Texture2D
{
}
