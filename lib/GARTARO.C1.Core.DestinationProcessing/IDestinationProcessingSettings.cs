namespace GARTARO.C1.Core.DestinationProcessing
{
    /// <summary>
    /// The kind of watermark a process recipe puts on its output.
    /// </summary>
    public enum WatermarkType
    {
        None
    }

    /// <summary>
    /// A process recipe: how variants are processed into output files. The program's destination
    /// manager and recipe editor hand the recipes in.
    /// </summary>
    public interface IDestinationProcessingSettings :
        IPathProcessingSettings,
        IBasicProcessingSettings,
        IAdjustmentsProcessingSettings,
        IMetadataProcessingSettings
    {
        string Name { get; }

        WatermarkType WatermarkType { get; }

        /// <summary>
        /// The recipe's position in the recipe list.
        /// </summary>
        int SortIndex { get; }

        /// <summary>
        /// The extension of the output files, without the dot.
        /// </summary>
        string FileTypeString { get; }
    }
}
