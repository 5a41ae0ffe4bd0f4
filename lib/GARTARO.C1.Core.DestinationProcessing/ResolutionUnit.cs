namespace GARTARO.C1.Core.DestinationProcessing
{
    /// <summary>
    /// The unit of the resolution written into processed files. PpcmUnit is another name of Pixels_Per_CM.
    /// </summary>
    public enum ResolutionUnit
    {
        Pixels_Per_Inch,
        Pixels_Per_CM,
        Pixels_Per_MM,
        PpcmUnit = Pixels_Per_CM
    }
}
