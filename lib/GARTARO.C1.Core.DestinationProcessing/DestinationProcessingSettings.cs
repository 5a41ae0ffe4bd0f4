using System.ComponentModel;
using GARTARO.C1.Core.License.Interfaces;

namespace GARTARO.C1.Core.DestinationProcessing
{
    /// <summary>
    /// The settings of a new process recipe: the adjustment values a recipe starts with and that the
    /// export tools reset to.
    /// </summary>
    public class DestinationProcessingSettings : IAdjustmentsProcessingSettings
    {
        /// <summary>
        /// The sharpening amount of a new recipe, in percent.
        /// </summary>
        private const float c_defaultSharpeningAmount = 100f;

        /// <summary>
        /// The sharpening radius of a new recipe, in pixels.
        /// </summary>
        private const float c_defaultSharpeningRadius = 1f;

        /// <summary>
        /// The sharpening threshold of a new recipe.
        /// </summary>
        private const float c_defaultSharpeningThreshold = 1f;

        /// <param name="argCapabilities">The licence's capabilities; none of the adjustment settings depends on them.</param>
        public DestinationProcessingSettings(ICapabilities argCapabilities)
        {
        }

        public event PropertyChangedEventHandler? PropertyChanged;

        public CropExportMethod CropExportMethod { get; set; } = CropExportMethod.RespectCrop;

        public SharpeningOutputViewingDistanceUnit SharpeningOutputViewingDistanceUnit { get; set; } = SharpeningOutputViewingDistanceUnit.Centimeters;

        public SharpeningOutputControl SharpeningOutputControl { get; set; } = SharpeningOutputControl.None;

        public float SharpeningOutputAmount { get; set; } = c_defaultSharpeningAmount;

        public float SharpeningOutputRadius { get; set; } = c_defaultSharpeningRadius;

        public float SharpeningOutputThreshold { get; set; } = c_defaultSharpeningThreshold;

        public float SharpeningOutputViewingDistance { get; set; }
    }
}
