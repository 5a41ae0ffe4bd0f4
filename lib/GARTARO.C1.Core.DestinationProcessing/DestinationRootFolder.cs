namespace GARTARO.C1.Core.DestinationProcessing
{
    /// <summary>
    /// The folder that a recipe's output path is relative to: the folder of the original image, the document's global output folder, or a custom folder.
    /// </summary>
    public enum DestinationRootFolder
    {
        OriginalImage,
        Global,
        Custom
    }
}
