/*
 * Declares a recipe's crop handling and output sharpening as settable properties with change
 * notification; DestinationProcessingSettings starts amount at 100, radius at 1 and threshold at
 * 1.
 */
using System.ComponentModel;

namespace GARTARO.C1.Core.DestinationProcessing
{
    /// <summary>
    /// The crop and output sharpening a process recipe applies.
    /// </summary>
    public interface IAdjustmentsProcessingSettings : INotifyPropertyChanged
    {
        CropExportMethod CropExportMethod { get; set; }

        SharpeningOutputViewingDistanceUnit SharpeningOutputViewingDistanceUnit { get; set; }

        SharpeningOutputControl SharpeningOutputControl { get; set; }

        float SharpeningOutputAmount { get; set; }

        float SharpeningOutputRadius { get; set; }

        float SharpeningOutputThreshold { get; set; }

        float SharpeningOutputViewingDistance { get; set; }
    }
}
