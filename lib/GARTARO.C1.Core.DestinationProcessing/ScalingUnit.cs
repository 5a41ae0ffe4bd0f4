namespace GARTARO.C1.Core.DestinationProcessing
{
    /// <summary>
    /// The unit of the scale value of every method but Fixed, which is a percentage.
    /// </summary>
    public enum ScalingUnit
    {
        Pixels,
        Millimeters,
        Centimeters,
        Inches
    }
}
