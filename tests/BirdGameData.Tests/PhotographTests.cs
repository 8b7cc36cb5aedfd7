using BirdGameData.Serialization;
using Godot;
using Newtonsoft.Json;
using WelteVik.Generated;
using WelteVikCore.Serialization;
using WelteVikGodot.Core;
using Xunit;

namespace BirdGameData.Tests;

public class PhotographTests
{
    public PhotographTests()
    {
        TestSetup.LoadConfig("{}");
    }

    private static Photograph NewPhoto(string name, params BirdDescription[] birds)
    {
        // The fixed date, position, rotation and 70 give every photo the same metadata, so a
        // loaded copy can be compared with Equal.
        var photo = new Photograph(TestSetup.LoadImage(TestSetup.WriteUserPng("Pictures/" + name + ".png", 4, 3)),
            new PhotoData(new DateTime(2026, 5, 1, 12, 0, 0), new Vector3(1, 2, 3), new Vector3(0, 90, 0), 70f), name);
        photo.AddSeveralBirds(birds.Select(bird => new BirdDescriptionWrapper(bird)).ToArray());
        return photo;
    }

    [Fact]
    public async Task AddedPhotosAreSavedAndLoadBackTheSame()
    {
        var photo = NewPhoto("round-trip", Birds.CentredAndLarge(), Birds.At(new(0.3f, 0.4f), new(0.3f, 0.5f), new(0.3f, 0.45f)));
        photo.PointsOfInterest.Add(new PointOfInterestDescription(PointOfInterestEnum.Obelisk, true));
        photo.Players.Add("ana");

        PhotographDb.AddPhoto(photo);
        // The file is checked only after awaiting Shutdown, so the test expects the write to be
        // finished by then.
        await PhotographDb.Shutdown();
        Assert.True(File.Exists(SerializationConstants.PhotoPath("round-trip")));

        var loaded = PhotographDb.GetPhotograph("round-trip");
        Assert.NotSame(photo, loaded);
        Assert.Equal(photo.Metadata, loaded.Metadata);
        // Birds are matched by instance id and star rating, since the loaded wrappers are new
        // objects.
        Assert.Equal(photo.AllQualifyingBirds().Select(b => (b.Description.BirdInstanceId, b.Description.StarRating(false))),
            loaded.AllQualifyingBirds().Select(b => (b.Description.BirdInstanceId, b.Description.StarRating(false))));
        Assert.Equal([new PointOfInterestDescription(PointOfInterestEnum.Obelisk, true)], loaded.PointsOfInterest);
        Assert.Equal(["ana"], loaded.Players);
        Assert.Equal((4, 3), (loaded.Image.GetWidth(), loaded.Image.GetHeight()));
        Assert.Equal(photo.Image.GetData(), loaded.Image.GetData());

        PhotographDb.ExportAllPhotos();
        var exported = TestSetup.LoadImage("user://Exports/round-trip.png");
        Assert.Equal(photo.Image.GetData(), exported.GetData());
    }

    [Fact]
    public void PruningDeletesExactlyThePhotosThatTheSaveDoesNotUse()
    {
        // Photo files are written straight from ToSerialized, so pruning is tested without
        // AddPhoto.
        foreach (var name in new[] { "on-film", "in-guidebook", "unused" })
            File.WriteAllText(SerializationConstants.PhotoPath(name), JsonConvert.SerializeObject(NewPhoto(name).ToSerialized()));
        var save = new SaveFile();
        save.Film.ForceAddPhoto(new Photograph(new Image(), default, "on-film"));
        save.GuidebookEntries["1:1"] = new SerializedGuidebookEntry("in-guidebook", 3);

        // With false nothing is deleted: the unused file is only named in the log after "Would
        // Delete".
        var log = TestSetup.CaptureLog(() => PhotographDb.DeleteExcessPhotos(false, save));
        Assert.Contains("Would Delete: unused.json", log);
        Assert.True(File.Exists(SerializationConstants.PhotoPath("unused")));

        PhotographDb.DeleteExcessPhotos(true, save);
        // Only photos held by the film or named by a guidebook entry survive the real run; Order
        // makes the check independent of listing order.
        Assert.Equal(["in-guidebook.json", "on-film.json"], PhotographDb.GetAllPhotoFiles().Order());
    }

    [Fact]
    public void AMissingPhotoLogsAndGivesThePlaceholderImage()
    {
        Photograph photo = null!;
        var log = TestSetup.CaptureLog(() => photo = PhotographDb.GetPhotograph("never-saved"));

        Assert.Contains("Could not find file", log);
        // A name with no file logs the read failure and gives a 320x180 placeholder image.
        Assert.Equal((320, 180), (photo.Image.GetWidth(), photo.Image.GetHeight()));
    }

    [Fact]
    public void CopyingToTheClipboardIsNotSupportedOnLinux()
    {
        var log = TestSetup.CaptureLog(() => NewPhoto("clipboard").CopyToClipboard());

        Assert.Contains("Copy image to clipboard is not supported on Linux", log);
    }

    [Fact]
    public void BgraBytesStartAtTheBottomRow()
    {
        var image = TestSetup.LoadImage(TestSetup.WriteUserPng("Pictures/bgra.png", 2, 2));

        // Pixels are (10x, 20y, x + y, 255), so the bottom row (y = 1) comes first: pixel (0, 1)
        // is R 0, G 20, B 1, written as B, G, R, A, which gives 1, 20, 0, 255; the top row
        // follows, ending with (1, 0) as 1, 0, 10, 255.
        Assert.Equal([1, 20, 0, 255, 2, 20, 10, 255, 0, 0, 0, 255, 1, 0, 10, 255], image.GetBgraBytesOfFlippedImage());
    }

    [Fact]
    public void TheGuidebookStarIsTheBestQualifyingBird()
    {
        var small = Birds.At(new(0.3f, 0.4f), new(0.3f, 0.5f), new(0.3f, 0.45f));
        var photo = NewPhoto("star", small, Birds.OffTheFrame(), Birds.CentredAndLarge());

        // The off-frame bird does not qualify, which leaves two; the star goes to the large
        // centred bird rather than the small one.
        Assert.Equal(2, photo.AllQualifyingBirds().Count());
        Assert.Equal(Birds.CentredAndLarge().CenterScreenPercent, photo.GuidebookStarBird()!.Value.CenterScreenPercent);
        Assert.False(NewPhoto("no-star", Birds.OffTheFrame()).CanAddToGuidebook);
    }

    [Fact]
    public void TheFilmTakesPhotosUpToItsCapacity()
    {
        var film = new SerializedFilm();
        var failures = 0;
        film.PhotoTakeFailed += () => failures++;

        Assert.True(film.TakePhoto(new Photograph(new Image(), default, "one"), 2));
        Assert.True(film.TakePhoto(new Photograph(new Image(), default, "two"), 2));
        // With a capacity of 2, the third take fails and raises PhotoTakeFailed once, and a
        // capacity of 0 allows no photo.
        Assert.False(film.TakePhoto(new Photograph(new Image(), default, "three"), 2));
        Assert.False(film.CanTakePhoto(0));
        Assert.Equal((2, 1), (film.PhotoCount(), failures));
    }
}
