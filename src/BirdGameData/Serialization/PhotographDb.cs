/*
 * Stores photographs as JSON files under the photo root and keeps every photo loaded or added this
 * session in a shared in-memory cache keyed by file name. AddPhoto caches a photo at once and
 * starts a background save, which serializes off the calling thread and is counted in
 * _savesInProgress; Shutdown waits on that counter before clearing the cache. GetPhotograph reads
 * through the cache, falling back to disk and then to a placeholder. DeleteExcessPhotos and
 * ExportAllPhotos walk the stored JSON files, to prune unused ones or to write PNG copies.
 */
using BirdGameData.GuidebookEntries;
using Godot;
using Newtonsoft.Json;
using WelteVikCore.Core;
using WelteVikGodot.Core;

namespace BirdGameData.Serialization;

public static class PhotographDb
{
    /// <summary>
    /// Raised after each save attempt, whether the write succeeded or failed.
    /// </summary>
    public static event Action? SavePhotoFinished;

    private static readonly System.Collections.Concurrent.ConcurrentDictionary<string, Photograph> _photographCache = new ();

    public static async Task Shutdown()
    {
        LocalClient.Print("Shutting down PhotoDB");
        if (_savesInProgress > 0)
        {
            LocalClient.Print("Saving still in progress! Stalling shutdown");
            await Task.Run(() =>
            {
                int retries = 0;
                // Polls once per second; after the sixth sleep retries reaches 6 and the loop
                // gives up, so shutdown stalls for about six seconds at most.
                while (_savesInProgress > 0)
                {
                    // Our task made a new thread - sleep until it's done!
                    Thread.Sleep(1000);
                    LocalClient.Print("Waiting for photos to save...");
                    retries++;
                    if (retries > 5)
                    {
                        LocalClient.Error("Waited too long, giving up!");
                        break;
                    }
                }
            });
        }

        LocalClient.Print("PhotoDB shutdown complete");
        _photographCache.Clear();
    }

    public static void DebugClearEverything()
    {
        _photographCache.Clear();
    }

    public static void ExportAllPhotos()
    {
        var baseFileSystem = new RealFileSystem(SerializationConstants.UserRoot);
        baseFileSystem.CreateDirectory("Exports");
        var files = GetAllPhotoFiles();
        foreach (var file in files)
        {
            var photo = GetPhotograph(file.RemoveFileExtension());
            photo.Image.SavePng(ExportsDirectory + "/" + file.RemoveFileExtension() + ".png");
        }
    }
    
    public static List<string> GetAllPhotoFiles()
    {
        var photoFileSystem = new RealFileSystem(SerializationConstants.PhotoPathRoot);
        return photoFileSystem.GetFilesAt(".", "json", true);
    }

    public static void DeleteExcessPhotos(bool isReal, SaveFile save)
    {
        // Clearing the cache first means any photo requested after pruning is read from disk again
        // instead of from memory.
        DebugClearEverything();
        LocalClient.Print("Pruning Photos");
        var validPhotoList = save.GetAllUsedPhotoFileNames().ToHashSet();
        var photoFileSystem = new RealFileSystem(SerializationConstants.PhotoPathRoot);
        foreach (var file in photoFileSystem.GetFilesAt(".", "json", shouldBeRecursive: false))
        {
            // Files named by the save are left untouched; when isReal is false, the other files
            // are only logged and nothing is deleted.
            if (validPhotoList.Contains(file))
            {
                
            }
            else if (isReal)
            {
                LocalClient.Print("Deleting: " + file);
                var fullPath = photoFileSystem.GetCurrentDirectory() + "/" + file;
                File.Delete(fullPath);
            }
            else
            {
                LocalClient.Print("Would Delete: " + file);
            }
        }
    }

    public static Photograph GetPhotograph(string fileName)
    {
        if (_photographCache.TryGetValue(fileName, out var foundFromCache))
        {
            if(foundFromCache != null)
                return foundFromCache;
        }
        var saveFile = SerializationConstants.PhotoPath(fileName);
        Photograph created;
        var info = new FileInfo(saveFile);
        if (info.Exists)
        {
            var contents = File.ReadAllText(saveFile);
            var serializedPhoto = contents.DeserializeSafe<SerializedPhotograph>();
            created = serializedPhoto.CreatePhotograph(info.Name.RemoveFileExtension());
        }
        else
        {
            LocalClient.Error("Could not find file "+saveFile);
            // A missing file yields the shared placeholder with default metadata, and it is cached
            // under fileName like a real photo, so later lookups return the placeholder without
            // logging again until the cache is cleared.
            created = Photograph.CreateEmpty(saveFile);
        }

        _photographCache[fileName] = created;
        return created;
    }

    private static int _savesInProgress = 0;

    /// <summary>
    /// The save is started without being awaited, so the call returns once the photo is cached
    /// while the disk write continues in the background.
    /// </summary>
    public static void AddPhoto(Photograph photograph)
    {
        _photographCache[photograph.DesiredFileName] = photograph;
        SavePhotoToDisk(photograph);
    }

    private static async Task SavePhotoToDisk(Photograph photograph)
    {
        // The count covers this save until the method ends, including after a caught failure, and
        // Shutdown waits on it.
        _savesInProgress++;
        var fileName = photograph.DesiredFileName;
        LocalClient.Print("Writing image " + fileName);
        try
        {
            var json = await Task.Run(() =>
            {
                LocalClient.Print("Serializing image " + fileName);

                var data = photograph.ToSerialized();
                return JsonConvert.SerializeObject(data, Formatting.Indented);
            });
            await File.WriteAllTextAsync(SerializationConstants.PhotoPath(fileName), json);
        }
        catch (Exception e)
        {
            // A failed serialization or write is logged, and the photo stays cached in memory
            // only.
            LocalClient.Error($"Photo write failed due to {e}");
        }

        SavePhotoFinished?.Invoke();
        LocalClient.Print("Done writing image " + fileName);
        _savesInProgress--;
        
    }

    private static string ExportsDirectory => "user://Exports";
}
