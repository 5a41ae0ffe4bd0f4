using System.ComponentModel;
using GARTARO.C1.Core;
using GARTARO.C1.Core.DestinationProcessing;
using GARTARO.ModelCoreWrapper;

namespace GARTARO.C1.ViewModels.Tools.Export.DefaultExportSettings
{
	/// <summary>
	///   Class contains default export settings for adjustments processing settings
	/// </summary>
	public class DefaultAdjustmentsProcessingSettings : IAdjustmentsProcessingSettings
	{
		/// <summary>
		///   Gets a new instance holding the default settings
		/// </summary>
		public static IAdjustmentsProcessingSettings Default => new DefaultAdjustmentsProcessingSettings();

		/// <summary>
		/// Event that is invoked when a property changes.
		/// </summary>
		public event PropertyChangedEventHandler PropertyChanged;

		/// <summary>
		///   Gets or sets the CropExportMethod
		/// </summary>
		public CropExportMethod CropExportMethod { get; set; }

		/// <summary>
		///   Gets or sets the SharpeningOutputViewingDistanceUnit
		/// </summary>
		public SharpeningOutputViewingDistanceUnit SharpeningOutputViewingDistanceUnit { get; set; }
			= SharpeningOutputViewingDistanceUnit.CM;

		/// <summary>
		///   Gets or sets the SharpeningOutputControl
		/// </summary>
		public SharpeningOutputControl SharpeningOutputControl { get; set; } = SharpeningOutputControl.Strength;

		/// <summary>
		///   Gets or sets the SharpeningOutputAmount
		/// </summary>
		public float SharpeningOutputAmount { get; set; }

		/// <summary>
		///   Gets or sets the SharpeningOutputRadius
		/// </summary>
		public float SharpeningOutputRadius { get; set; }

		/// <summary>
		///   Gets or sets the SharpeningOutputThreshold
		/// </summary>
		public float SharpeningOutputThreshold { get; set; }

		/// <summary>
		///   Gets or sets the SharpeningOutputViewingDistance
		/// </summary>
		public float SharpeningOutputViewingDistance { get; set; }

		/// <summary>
		///   Provides implementors a uniform way to raise property changed notification
		/// </summary>
		/// <param name="argE">
		///   A property changed notification:
		///   which property check should be updated.
		/// </param>
		protected void OnPropertyChanged(PropertyChangedEventArgs argE)
		{
			// This is the only place PropertyChanged is raised. None of the auto-properties here
			// call it, so setting a value raises no notification. Default builds a new instance on
			// each read, so callers can change the result without affecting anyone else.
			PropertyChanged?.Invoke(this, argE);
		}
	}
}
