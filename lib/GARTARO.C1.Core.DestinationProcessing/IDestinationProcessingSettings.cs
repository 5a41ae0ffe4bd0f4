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
    /// A process recipe: how variants are processed into output files.
    /// </summary>
    public interface IDestinationProcessingSettings
    {
        string Name { get; }

        WatermarkType WatermarkType { get; }
    }
}
