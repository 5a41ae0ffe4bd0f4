namespace GARTARO.C1.Core.DestinationProcessing
{
    /// <summary>
    /// The file format of a process recipe with its quality, bit depth, colour profile, TIFF
    /// compression, resolution, scale and the program that opens the output.
    /// </summary>
    public interface IBasicProcessingSettings :
        IColorProfileProcessingSettings,
        ITiffCompressionProcessingSettings,
        IResolutionProcessingSettings,
        IScaleProcessingSettings,
        IAutoOpenProcessingSettings
    {
        FileFormat FileType { get; set; }

        int JpegQuality { get; set; }

        int TiffBits { get; set; }

        /// <summary>
        /// The settings as a whole: a change notification under this name tells that all of them
        /// may have changed.
        /// </summary>
        object DestinationAll { get; }
    }
}
