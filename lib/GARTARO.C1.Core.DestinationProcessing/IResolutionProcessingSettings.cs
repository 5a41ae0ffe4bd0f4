using System.ComponentModel;

namespace GARTARO.C1.Core.DestinationProcessing
{
    /// <summary>
    /// The resolution a process recipe writes into its files.
    /// </summary>
    public interface IResolutionProcessingSettings : INotifyPropertyChanged
    {
        double Resolution { get; set; }

        ResolutionUnit ResolutionUnit { get; set; }
    }
}
