/*
 * Holds an item id and a quantity, stored in JSON as "id" and "quantity".
 */
using Godot;
using Newtonsoft.Json;

namespace BirdGameData.Serialization
{
    public record ItemRecord(
        [property: JsonProperty("id")] ItemId ItemId,
        [property: JsonProperty("quantity")] int Quantity = 0);
}
