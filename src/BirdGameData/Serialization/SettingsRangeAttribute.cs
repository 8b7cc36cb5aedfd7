/*
 * An attribute that gives a settings field or property its slider bounds, step and rounding.
 * GetSliderValues copies these into a SliderValues and leaves StartingValue at zero.
 */
using System;

namespace BirdGameData.Serialization;

[AttributeUsage(AttributeTargets.Property | AttributeTargets.Field)]
public class SettingsRangeAttribute : Attribute
{
    public float Max { get; set; } = 1.0f;

    public float Min { get; set; } = 0f;

    public float Step { get; set; } = 0.01f;

    public bool RoundToWholeNumbers { get; set; } = false;

    public SliderValues GetSliderValues()
    {
        return new SliderValues()
        {
            Max = Max,
            Min = Min,
            Step = Step,
            RoundToWholeNumbers = RoundToWholeNumbers,
        };
    }
}
