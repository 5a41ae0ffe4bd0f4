using System.ComponentModel;

namespace GARTARO.C1.Core.DestinationProcessing
{
    /// <summary>
    /// The ICC profile a process recipe writes its files in.
    /// </summary>
    public interface IColorProfileProcessingSettings : INotifyPropertyChanged
    {
        /// <summary>
        /// The path of the profile's file.
        /// </summary>
        string ColorProfilePath { get; set; }

        /// <summary>
        /// Whether every profile is offered, or only the recommended ones.
        /// </summary>
        bool ShowAllProfiles { get; set; }
    }
}
