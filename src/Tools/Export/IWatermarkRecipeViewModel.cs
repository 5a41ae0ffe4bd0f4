/*
 * Holds the chosen destination settings, which may be null, and whether PSD options are shown.
 */
using GARTARO.C1.Core.DestinationProcessing;

namespace GARTARO.C1.ViewModels.Tools.Export
{
    public interface IWatermarkRecipeViewModel
    {
        IDestinationProcessingSettings? SelectedDestination { get; set; }
        bool ShowPsdOptions { get; set; }
    }
}
