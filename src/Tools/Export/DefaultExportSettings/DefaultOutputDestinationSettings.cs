using System.ComponentModel;
using GARTARO.C1.Core;
using GARTARO.C1.Core.DestinationProcessing;
using GARTARO.ModelCoreWrapper;

namespace GARTARO.C1.ViewModels.Tools.Export.DefaultExportSettings
{
	/// <summary>
	///   Class contains default export settings for output destination settings
	/// </summary>
	public class DefaultOutputDestinationSettings : IPathProcessingSettings
	{
		/// <summary>
		/// Event that is invoked when a property changes.
		/// </summary>
		public event PropertyChangedEventHandler PropertyChanged;

		/// <summary>
		///   Gets or sets a value indicating custom root folder from which the export should be relative to 
		/// </summary>
		public DestinationRootFolder DestinationRootFolder { get; set; }

		/// <summary>
		///   Gets or sets the settings FileNameSettings
		/// </summary>
		public string DestinationFilename { get; set; } = string.Empty;

		/// <summary>
		///   Gets or sets the settings DestinationSubName
		/// </summary>
		public string DestinationSubName { get; set; } = string.Empty;

		/// <summary>
		///   Gets or sets the settings DestinationSubFolder
		/// </summary>
		public string DestinationSubFolder { get; set; } = string.Empty;

		/// <summary>
		///   Gets or sets the settings DestinationCustomRootFolder
		/// </summary>
		public string DestinationCustomRootFolder { get; set; } = string.Empty;

		/// <summary>
		/// Gets or sets the FileOverwriteAction
		/// </summary>
		public ProcessedFileOverwriteAction FileOverwriteAction { get; set; }

		/// <summary>
		///   Gets the file format, which gives the file names their extension
		/// </summary>
		public FileFormat FileType { get; } = FileFormat.Jpeg;

		/// <summary>
		///   Gets the settings as a whole
		/// </summary>
		public object DestinationAll => this;

		/// <summary>
		///	  Provides implementors a uniform way to raise property changed notification
		/// </summary>
		/// <param name="argE">
		///	  A property changed notification:
		///	  which property check should be updated.
		/// </param>
		protected void OnPropertyChanged(PropertyChangedEventArgs argE)
		{
			// The only place PropertyChanged is raised. The auto-properties never call it. All
			// path and name strings start empty rather than null, so they can be combined or
			// compared without null checks.
			PropertyChanged?.Invoke(this, argE);
		}

		/// <summary>
		/// Setter method to reset the info panel LocationSetting
		/// </summary>
		public void ResetLocationSettings()
		{
			DestinationRootFolder = default;
			DestinationSubFolder = string.Empty;
			DestinationCustomRootFolder = string.Empty;
		}
	}
}
