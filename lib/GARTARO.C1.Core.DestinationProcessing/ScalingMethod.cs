namespace GARTARO.C1.Core.DestinationProcessing
{
    /// <summary>
    /// Which dimension of the output the scale value gives: a fixed percentage, the width, the height, the long edge or the short edge.
    /// </summary>
    public enum ScalingMethod
    {
        Fixed,
        Width,
        Height,
        LongEdge,
        ShortEdge
    }
}
