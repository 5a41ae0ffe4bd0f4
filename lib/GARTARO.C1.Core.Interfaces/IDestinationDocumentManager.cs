namespace GARTARO.C1.Core.Interfaces
{
    /// <summary>
    /// Manages the documents that processed files are written to.
    /// </summary>
    public interface IDestinationDocumentManager
    {
        /// <summary>
        /// The process recipe that is selected; null when none is.
        /// </summary>
        GARTARO.C1.Core.DestinationProcessing.IDestinationProcessingSettings? SelectedDestination { get; }

        event System.EventHandler<SelectedDestinationChangedArgs> SelectedDestinationChanged;
    }
}
