/*
 * Holds one captured photo in memory: its image, its metadata, the birds, points of interest and
 * players recorded in it, and the name it should be saved under. AddBird keeps the birds ordered
 * by rating, and the guidebook choice and the serialized bird order both follow from that order.
 * ToSerialized packs the state for saving. CreateEmpty supplies a placeholder photo, and
 * CopyToClipboard puts the image on the system clipboard in a platform-specific way.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BirdGameData.GuidebookEntries;
using Godot;
using Image = Godot.Image;
using WelteVikCore.Core;
using WelteVikGodot.Core;

namespace BirdGameData.Serialization;

public class Photograph
{
    public Photograph(Image image, PhotoData metadata, string? fileName = null)
    {
        this.Image = image;
        this.Metadata = metadata;

        // When no name is given, the current time as a file time is joined with a static counter,
        // so two photos taken in the same tick still get distinct names, e.g. "…-0" and "…-1".
        this.DesiredFileName = fileName ?? $"{DateTime.Now.ToFileTimeUtc()}-{_photographId++}";
    }

    public string DesiredFileName { get; }
    public Image Image { get; }
    public PhotoData Metadata { get; }

    /// <summary>
    /// Loaded on the first CreateEmpty call and then shared by every placeholder photo.
    /// </summary>
    private static Image? _missingImage = null;
    private static int _photographId;

    /// <summary>
    /// AddBird keeps this sorted from highest to lowest TotalSizeAndCenterRating; it also holds
    /// birds that don't qualify, and AllQualifyingBirds filters those out.
    /// </summary>
    private readonly List<BirdDescriptionWrapper> _allBirds = new List<BirdDescriptionWrapper>();
    public List<PointOfInterestDescription> PointsOfInterest { get; } = new ();
    public List<string> Players { get; } = new ();

    public bool CanAddToGuidebook => GuidebookStarBird() != null;

    /// <summary>
    /// Returns null when no bird qualifies, otherwise the qualifying bird with the highest rating;
    /// CanAddToGuidebook depends on this.
    /// </summary>
    public BirdDescription? GuidebookStarBird()
    {
        var allBirds = AllQualifyingBirds().ToList();
        if (allBirds.Count == 0)
            return null;
        if (allBirds.Count == 1)
            return allBirds.First().Description;

        return allBirds.MaxBy(a => a.Description.TotalSizeAndCenterRating()).Description;
    }

    public IEnumerable<BirdDescriptionWrapper> AllQualifyingBirds()
    {
        return _allBirds.Where(a => a.Description.QualifiesForPhoto());
    }

    public SerializedPhotograph ToSerialized()
    {
        return new SerializedPhotograph(
            image: SerializedImage.SerializeWebP(Image),
            metadata: Metadata,
            birds: _allBirds.ToArray(),
            pointsOfInterest: PointsOfInterest.ToArray(),
            players: Players.ToArray()
        );
    }

    public static Photograph CreateEmpty(string filename)
    {
        _missingImage ??= SecretResourceLoader.LoadTyped<Texture2D>("res://Art/UI/EmptyPhoto.png").GetImage();
        return new Photograph(
            _missingImage,
            metadata: default,
            fileName: filename
        );
    }

    public void CopyToClipboard()
    {
        if (OS.GetName() == "macOS")
        {
            var fileSystem = new RealFileSystem(ProjectSettings.GlobalizePath("user://"));
            fileSystem.CreateDirectory("TempImages");
            var newImagePath = $"user://TempImages/{DesiredFileName}.png";
            var saveError = Image.SavePng(newImagePath);
            if (saveError != Error.Ok)
            {
                LocalClient.Error($"Failed to save {newImagePath} ", saveError);
                return;
            }

            var localPath = ProjectSettings.GlobalizePath(newImagePath);
            var appleScript = $"set the clipboard to (read (POSIX file \"{localPath}\") as «class PNGf»)\n";
            LocalClient.Print("Running AppleScript: " + appleScript);
            WelteVikCore.MacOS.AppleScript.RunEscaped(appleScript);
        }
        else if (OS.GetName() == "Windows")
        {
            // Converting a copy leaves the photo's own Image unchanged.
            var workingImage = new Image();
            workingImage.CopyFrom(Image);

            // Conversion from RGBA to BGRA (required by the windows API), including vertical-flipping, done by:
            var bgraBytes = workingImage.GetBgraBytesOfFlippedImage();

            var width = workingImage.GetWidth();
            var height = workingImage.GetHeight();
            WelteVikCore.Windows.WindowsClipboard.SetBgraImage(bgraBytes, width, height);
        }
        else
        {
            LocalClient.Error("Copy image to clipboard is not supported on " + OS.GetName());
        }
    }

    public void AddSeveralBirds(BirdDescriptionWrapper[] birds)
    {
        foreach (var bird in birds) AddBird(bird);
    }

    public void AddBird(BirdDescriptionWrapper bird)
    {
        _allBirds.Add(bird);
        // Re-sorting after every add keeps the list in descending rating order, e.g. adding
        // ratings 0.3 then 0.8 leaves [0.8, 0.3].
        _allBirds.Sort((a, b) =>
            b.Description.TotalSizeAndCenterRating().CompareTo(a.Description.TotalSizeAndCenterRating()));
    }
}
