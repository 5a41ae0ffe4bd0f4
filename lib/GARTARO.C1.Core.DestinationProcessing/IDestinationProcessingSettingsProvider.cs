using System.Collections.Generic;

namespace GARTARO.C1.Core.DestinationProcessing
{
    /// <summary>
    /// Gives the process recipes of the active document.
    /// </summary>
    public interface IDestinationProcessingSettingsProvider
    {
        IEnumerable<IDestinationProcessingSettings> Destinations { get; }
    }
}
