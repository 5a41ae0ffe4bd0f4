namespace GARTARO.C1.Core.DestinationProcessing
{
    /// <summary>
    /// The unit of the viewing distance that print sharpening is computed for. CM is another name of Centimeters.
    /// </summary>
    public enum SharpeningOutputViewingDistanceUnit
    {
        Inches,
        Centimeters,
        PercentOfDiagonal,
        CM = Centimeters
    }
}
