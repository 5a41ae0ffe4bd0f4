using System.ComponentModel;
using System.Drawing;
using GARTARO.C1.Core;
using GARTARO.C1.Core.ColorProfile;
using GARTARO.C1.Core.DestinationProcessing;
using GARTARO.ModelCoreWrapper;
using GARTARO.C1.Framework;
using GARTARO.C1.ImageCoreWrapper;
using GARTARO.C1.Core.Enablers;
using GARTARO.C1.Core.ModelEntities;
using GARTARO.C1.Core.Setups;

namespace GARTARO.C1.ViewModels.Tools.Export.DefaultExportSettings
{
	/// <summary>
	///   Class contains default export settings for basic processing settings
	/// </summary>
	internal class DefaultBasicProcessingSettings : 
		IBasicProcessingSettings, 
		IColorProfileProcessingSettings,
		ITiffCompressionProcessingSettings,
		IResolutionProcessingSettings,
		IScaleProcessingSettings,
		IAutoOpenProcessingSettings
	{
		/// <summary>
		///   Gets a new instance holding the default settings
		/// </summary>
		public static IBasicProcessingSettings Default => new DefaultBasicProcessingSettings();

		/// <summary>
		/// Event that is invoked when a property changes.
		/// </summary>
		public event PropertyChangedEventHandler PropertyChanged;

		/// <summary>
		///   Gets or sets the FileType
		/// </summary>
		public FileFormat FileType { get; set; } = FileFormat.Jpeg;

		/// <summary>
		///   Gets or sets the JpegQuality
		/// </summary>
		public int JpegQuality { get; set; }

		/// <summary>
		///   Gets or sets the TiffBits
		/// </summary>
		public int TiffBits { get; set; } = 8;

		/// <summary>
		///   Gets or sets a value whether default values should be used (color profile as embedded, default resolution)
		/// </summary>
		public bool DefaultValues { get; set; }

		/// <summary>
		///   Gets or sets the ColorProfile path
		/// </summary>
		public string ColorProfilePath { get; set; } = string.Empty;

		/// <summary>
		///   Gets or sets whether to show all profiles
		/// </summary>
		public bool ShowAllProfiles { get; set; }

		/// <summary>
		///   Gets color profile name of the DestinationProcessing
		/// </summary>
		public string ColorProfileName { get; } = string.Empty;

		/// <summary>
		///   Gets or sets the Resolution
		/// </summary>
		public double Resolution { get; set; }

		/// <summary>
		///   Gets or sets the ResolutionUnit
		/// </summary>
		public ResolutionUnit ResolutionUnit { get; set; } = ResolutionUnit.PpcmUnit;

		/// <summary>
		///   Gets or sets general scaling unit
		/// </summary>
		public ScalingUnit ScaleUnit { get; set; }

		/// <summary>
		///   Gets or sets the ScalingMethod
		/// </summary>
		public ScalingMethod ScaleType { get; set; }

		/// <summary>
		///   Gets or sets the fixed scaling resize factor
		/// </summary>
		public double ScaleFixed { get; set; }

		/// <summary>
		///   Gets or sets the long edge scaling resize factor
		/// </summary>
		public double ScaleLongEdge { get; set; }

		/// <summary>
		///   Gets or sets the short edge scaling resize factor
		/// </summary>
		public double ScaleShortEdge { get; set; }

		/// <summary>
		///   Gets or sets the width by height scaling size
		/// </summary>
		public SizeF ScaleWidthByHeight { get; set; }

		/// <summary>
		///   Gets or sets a value indicating whether never allow upscaling
		/// </summary>
		public bool NeverUpscale { get; set; }

		/// <summary>
		///   Gets or sets width scaling size
		/// </summary>
		public double ScaleWidth { get; set; }

		/// <summary>
		///   Gets or sets height scaling size
		/// </summary>
		public double ScaleHeight { get; set; }

		/// <summary>
		///   Gets or sets scaling size
		/// </summary>
		public SizeF ScaleSize { get; set; }

		/// <summary>
		///   Gets or sets the TileDimension
		/// </summary>
		public int TileDimension { get; set; }

		/// <summary>
		/// Gets or sets a value indicating whether to skip the thumbnail image or not
		/// </summary>
		public bool SkipThumbnail { get; set; }

		/// <summary>
		///   Gets or sets the tiff compression method.
		/// </summary>
		public TiffCompressionMethod TiffCompression { get; set; }

		/// <summary>
		///   Gets the auto open program
		/// </summary>
		public string AutoOpenProgramName { get; private set; } = string.Empty;

		/// <summary>
		///   Gets the program path
		/// </summary>
		public string AutoOpenProgramPath { get; private set; } = string.Empty;

		/// <summary>
		///   Gets the settings as a whole
		/// </summary>
		public object DestinationAll => this;

		/// <summary>
		/// Setter method to update the AutoOpenProgramName and AutoOpenProgramPath
		/// </summary>
		/// <param name="argName">The AutoOpenProgramName to set</param>
		/// <param name="argPath">The AutoOpenProgramPath to set</param>
		public void SetAutoOpenProgram(string argName, string argPath)
		{
			AutoOpenProgramName = argName;
			AutoOpenProgramPath = argPath;
		}

		/// <summary>
		///   Provides implementors a uniform way to raise property changed notification
		/// </summary>
		/// <param name="argE">
		///   A property changed notification:
		///   which property check should be updated.
		/// </param>
		protected void OnPropertyChanged(PropertyChangedEventArgs argE) 
		{
			// The only place PropertyChanged is raised. The auto-properties never call it, so
			// assigning a setting notifies nobody. Default returns a fresh instance on every read,
			// so changes made by one caller never leak to another. The values that differ from the
			// type defaults are JPEG file type, 8 TIFF bits, pixels-per-centimetre resolution and
			// empty strings for paths and names. All numeric settings, including JpegQuality,
			// Resolution and the scale factors, start at zero. ColorProfileName has only a getter,
			// so it stays empty for the object's lifetime.
			PropertyChanged?.Invoke(this, argE);
		}
	}
}
