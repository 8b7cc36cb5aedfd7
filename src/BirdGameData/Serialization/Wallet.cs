/*
 * Stores a currency amount serialized as "currency" and raises CurrencyChanged on every
 * assignment. CanAfford and GetPriceColor compare Currency against a price.
 */
using Godot;
using Newtonsoft.Json;
using WelteVikGodot.Core;
using System;

namespace BirdGameData.Serialization;

public class Wallet
{
    private int _underlyingCurrency;

    [JsonProperty("currency")]
    public int Currency
    {
        get => _underlyingCurrency;
        set
        {
            _underlyingCurrency = value;
            // The event fires after the field is updated, even if the value did not change, so
            // handlers read the new amount.
            CurrencyChanged?.Invoke();
        }
    }

    public event Action CurrencyChanged;
    
    public bool CanAfford(int price)
    {
        return Currency >= price;
    }

    public void DebugClear()
    {
        WelteVikGodot.Core.LocalClient.Print("Currency set to 0");
        Currency = 0;
    }

    /// <summary>
    /// Returns orange if the price exceeds Currency and yellow otherwise. With 50 currency, a price
    /// of 50 gives yellow and 51 gives orange.
    /// </summary>
    public string GetPriceColor(int price)
    {
        if (!CanAfford(price))
        {
            return Colors.Orange.ToHtml();
        }

        return Colors.Yellow.ToHtml();
    }
}
