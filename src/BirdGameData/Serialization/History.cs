/*
 * Keeps a per-player sighting history: per-species counts of all sightings and of shiny sightings,
 * keyed by species uid, plus the set of points of interest seen. Increment methods create a zero
 * entry on first use, and queries treat missing keys as zero or unseen.
 */
using System.Collections.Generic;
using System.Linq;
using BirdGameData.Core;
using Newtonsoft.Json;
using WelteVik.Generated;
using WelteVikGodot.Core;

namespace BirdGameData.Serialization;

public class History
{
    /// <summary>
    /// Keyed by species uid; a species appears here only once one shiny sighting has been recorded
    /// for it.
    /// </summary>
    [JsonProperty("shiny_sightings")] public readonly Dictionary<uint, int> ShinySightings = new ();
    [JsonProperty("total_sightings")] public readonly Dictionary<uint, int> TotalSightings = new ();

    /// <summary>
    /// A set, so marking the same point of interest twice stores it once.
    /// </summary>
    [JsonProperty("point_of_interest_sightings")]
    private HashSet<uint> _pointOfInterestSightings = new HashSet<uint>();
    

    public int NumberOfBirdSightings(BirdSpecies bird)
    {
        return TotalSightings.GetValueOrDefault(bird.Uid());
    }

    public void IncrementNumberOfSightings(BirdSpecies bird)
    {
        // TryAdd seeds 0 on a first sighting so the increment never hits a missing key; a second
        // call leaves the count alone.
        TotalSightings.TryAdd(bird.Uid(), 0);
        TotalSightings[bird.Uid()] += 1;
    }

    public void DebugClearEverything()
    {
        TotalSightings.Clear();
        ShinySightings.Clear();
        _pointOfInterestSightings.Clear();
        
        LocalClient.Print("Cleared entire history");
    }

    public void IncrementNumberOfShinySightings(BirdSpecies bird)
    {
        ShinySightings.TryAdd(bird.Uid(), 0);
        ShinySightings[bird.Uid()] += 1;
    }

    public int NumberOfShinyBirdSightings(BirdSpecies bird)
    {
        return ShinySightings.GetValueOrDefault(bird.Uid());
    }

    public int CountAllBirdsEverSeen()
    {
        // Counts distinct species keys, not sightings: two sightings of one species give 1.
        return TotalSightings.Keys.Count();
    }

    public bool HasSeenBirdSpecies(BirdSpeciesEnum bird)
    {
        // Looks up the enum value cast to uint, whereas the increment methods key by bird.Uid().
        return TotalSightings.GetValueOrDefault((uint)bird) > 0;
    }

    public bool HasSeenBirdSpeciesShiny(BirdSpeciesEnum bird)
    {
        return ShinySightings.GetValueOrDefault((uint)bird) > 0;
    }

    public int CountAllShiniesEverSeen()
    {
        return ShinySightings.Keys.Count();
    }
    
    public void MarkSeenPointOfInterest(PointOfInterestEnum config)
    {
        _pointOfInterestSightings.Add((uint)config);
    }

    public bool HasSeenPointOfInterest(PointOfInterestEnum config)
    {
        return _pointOfInterestSightings.Contains((uint)config);
    }
}
