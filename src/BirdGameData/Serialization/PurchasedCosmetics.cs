/*
 * Tracks which apparel items the player owns, as a set serialized under the bought_apparel key,
 * and notifies listeners when an item is granted.
 */
using Godot;
using Newtonsoft.Json;
using WelteVik.Generated;
using WelteVikGodot.Core;

namespace BirdGameData.Serialization;

public class PurchasedCosmetics
{
    public event Action? ItemGranted;
    [JsonProperty("bought_apparel")]
    public readonly HashSet<AnyConfigEnum> BoughtApparel = new();

    public bool HasBoughtApparel(AnyConfigEnum uid)
    {
        return BoughtApparel.Contains(uid);
    }

    public void GrantApparel(AnyConfigEnum uid)
    {
        // ItemGranted fires even when uid was already owned, because the set just ignores the
        // duplicate add.
        BoughtApparel.Add(uid);
        ItemGranted?.Invoke();
    }

    public void DebugClear()
    {
        LocalClient.Print("Unpurchased All Apparel");
        BoughtApparel.Clear();
    }
}
