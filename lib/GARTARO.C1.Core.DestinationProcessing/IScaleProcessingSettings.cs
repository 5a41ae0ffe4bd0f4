using System.ComponentModel;

namespace GARTARO.C1.Core.DestinationProcessing
{
    /// <summary>
    /// How a process recipe scales its output: the method, its unit and the value of each method.
    /// </summary>
    public interface IScaleProcessingSettings : INotifyPropertyChanged
    {
        ScalingMethod ScaleType { get; set; }

        ScalingUnit ScaleUnit { get; set; }

        /// <summary>
        /// The percentage of the Fixed method.
        /// </summary>
        double ScaleFixed { get; set; }

        double ScaleWidth { get; set; }

        double ScaleHeight { get; set; }

        double ScaleLongEdge { get; set; }

        double ScaleShortEdge { get; set; }
    }
}
