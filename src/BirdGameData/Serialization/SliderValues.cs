/*
 * A plain value bundle for a slider: bounds, step, rounding and starting value.
 */
namespace BirdGameData.Serialization;

public struct SliderValues
{
    public float Max { get; set; }
    public float Min { get; set; }
    public float Step { get; set; }
    public bool RoundToWholeNumbers { get; set; }
    public float StartingValue { get; set; }
}
