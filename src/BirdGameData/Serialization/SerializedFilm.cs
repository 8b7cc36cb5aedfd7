/*
 * Keeps the film roll as a JSON-serialized list of photo file names and turns them back into
 * Photograph objects through PhotographDb when read. TakePhoto checks the caller's capacity, then
 * raises PhotoTaken or PhotoTakeFailed, and every change to the list raises PhotosChanged.
 * SnapPhoto only raises RequestSnapPhoto for listeners to act on.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;

namespace BirdGameData.Serialization;

public class SerializedFilm
{
    public event Action PhotosChanged;

    public event Action<Photograph> PhotoTaken;

    public event Action PhotoTakeFailed;

    public event Action RequestSnapPhoto;

    /// <summary>
    /// Holds DesiredFileName strings in the order added, so GetPhoto(0) is the first photo taken.
    /// </summary>
    [JsonProperty("content")]
    private List<string> Content { get; set; } = new List<string>();

    public void DebugClearEverything()
	{
		Content.Clear();
		PhotosChanged?.Invoke();
	}

    public void ClearAllPhotos()
    {
        Content.Clear();
        PhotosChanged?.Invoke();
    }

    public bool CanTakePhoto(int capacity)
    {
        return Content.Count < capacity;
    }

    public Photograph GetPhoto(int i)
    {
        return PhotographDb.GetPhotograph(Content[i]);
    }

    public bool TakePhoto(Photograph photograph, int capacity)
    {
        // With capacity 3 and three stored names, Count 3 < 3 is false, so the photo is refused.
        if (!CanTakePhoto(capacity))
        {
            InvokeFailed();
            return false;
        }

        ForceAddPhoto(photograph);
        PhotoTaken?.Invoke(photograph);
        return true;
    }

    /// <summary>
    /// Adds without any capacity check.
    /// </summary>
    public void ForceAddPhoto(Photograph photograph)
    {
        Content.Add(photograph.DesiredFileName);
        PhotosChanged?.Invoke();
    }

    public int PhotoCount()
    {
        return Content.Count;
    }

    public void InvokeFailed()
    {
        PhotoTakeFailed?.Invoke();
    }

    public void SnapPhoto()
    {
        RequestSnapPhoto?.Invoke();
    }

    public IEnumerable<Photograph> AllPhotos()
    {
        return Content.Select(PhotographDb.GetPhotograph);
    }

    public IEnumerable<string> AllPhotoNames()
    {
        return Content;
    }
}
