namespace GARTARO.C1.Core.DestinationProcessing
{
    /// <summary>
    /// Which keywords processed files carry: none, all, or those of the selected keyword libraries.
    /// </summary>
    public enum MetadataIncludeKeywordsMode
    {
        None,
        All,
        SelectedLibraries
    }
}
