using System.ComponentModel;

namespace GARTARO.C1.Core.DestinationProcessing
{
    /// <summary>
    /// The compression of a process recipe's TIFF files.
    /// </summary>
    public interface ITiffCompressionProcessingSettings : INotifyPropertyChanged
    {
        TiffCompressionMethod TiffCompression { get; set; }
    }
}
