using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using GARTARO.C1.Core;
using GARTARO.C1.Core.DestinationProcessing;
using GARTARO.C1.Core.Setups;
using GARTARO.ModelCoreWrapper;

namespace GARTARO.C1.ViewModels.Tools.Export.DefaultExportSettings
{
	/// <summary>
	///   Class contains default export settings for metadata processing settings
	/// </summary>
	public class DefaultMetadataProcessingSettings : IMetadataProcessingSettings
	{
		/// <summary>
		///   Gets a new instance holding the default settings
		/// </summary>
		public static IMetadataProcessingSettings Default => new DefaultMetadataProcessingSettings();

		/// <summary>
		/// Event that is invoked when a property changes.
		/// </summary>
		public event PropertyChangedEventHandler PropertyChanged;

		/// <summary>
		///   Gets or sets a value indicating whether include the rating data or not
		/// </summary>
		public bool MetadataIncludeRating { get; set; }

		/// <summary>
		///   Gets or sets a value indicating whether include the copyright data or not
		/// </summary>
		public bool MetadataIncludeCopyright { get; set; }

		/// <summary>
		///   Gets or sets a value indicating whether include the GPS data or not
		/// </summary>
		public bool MetadataIncludeGPS { get; set; }

		/// <summary>
		///   Gets or sets a value indicating whether include the camera data or not
		/// </summary>
		public bool MetadataIncludeCameraData { get; set; }

		/// <summary>
		///   Gets or sets a value indicating how to include the keywords
		/// </summary>
		public MetadataIncludeKeywordsMode MetadataIncludeKeywords { get; set; }

		/// <summary>
		/// Gets or sets which libraries to include from a the keyword mode that includes items from selected keyword libraries.
		/// </summary>
		public IReadOnlyList<MetadataKeywordLibraryEntry> MetadataSelectedLibrariesWhitelist { get; set; }
			= new Collection<MetadataKeywordLibraryEntry>();

		/// <summary>
		///   Gets or sets a value indicating whether include all other metadata data or not
		/// </summary>
		public bool MetadataIncludeAllOther { get; set; }

		/// <summary>
		/// Gets or sets a value indicating whether to include annotations in the export
		/// </summary>
		public bool IncludeAnnotations { get; set; }

		/// <summary>
		/// Gets or sets a value indicating whether to include the overlay in the export
		/// </summary>
		public bool IncludeOverlay { get; set; }

		/// <summary>
		/// Gets or sets a value indicating whether to include the guides in the export
		/// </summary>
		public bool IncludeGuides { get; set; }

		/// <summary>
		///   Provides implementors a uniform way to raise property changed notification
		/// </summary>
		/// <param name="argE">
		///   A property changed notification:
		///   which property check should be updated.
		/// </param>
		protected void OnPropertyChanged(PropertyChangedEventArgs argE) 
		{
			// The only place PropertyChanged is raised, and the auto-properties never call it, so
			// changing a flag notifies nobody. Default returns a new instance on every read. Every
			// include flag starts false. MetadataSelectedLibrariesWhitelist starts as an empty
			// collection rather than null, so it can be enumerated without a null check.
			PropertyChanged?.Invoke(this, argE);
		}
	}
}
