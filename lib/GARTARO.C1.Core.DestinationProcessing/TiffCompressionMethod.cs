namespace GARTARO.C1.Core.DestinationProcessing
{
    /// <summary>
    /// The compression of TIFF output.
    /// </summary>
    public enum TiffCompressionMethod
    {
        None,
        LZW,
        ZIP
    }
}
