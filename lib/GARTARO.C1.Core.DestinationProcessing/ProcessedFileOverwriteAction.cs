namespace GARTARO.C1.Core.DestinationProcessing
{
    /// <summary>
    /// What processing does when the output file exists already.
    /// </summary>
    public enum ProcessedFileOverwriteAction
    {
        Rename,
        Overwrite,
        Skip
    }
}
