namespace GARTARO.C1.Core.DestinationProcessing
{
    /// <summary>
    /// The file format a process recipe writes.
    /// </summary>
    public enum FileFormat
    {
        Jpeg,
        TIF,
        PsdExt
    }
}
