using System.Collections.Generic;
using System.ComponentModel;

namespace GARTARO.C1.Core.DestinationProcessing
{
    /// <summary>
    /// The metadata and overlays a process recipe writes into its files.
    /// </summary>
    public interface IMetadataProcessingSettings : INotifyPropertyChanged
    {
        bool MetadataIncludeRating { get; set; }

        bool MetadataIncludeCopyright { get; set; }

        bool MetadataIncludeGPS { get; set; }

        bool MetadataIncludeCameraData { get; set; }

        MetadataIncludeKeywordsMode MetadataIncludeKeywords { get; set; }

        /// <summary>
        /// The keyword libraries whose keywords are written in the SelectedLibraries mode.
        /// </summary>
        IReadOnlyList<MetadataKeywordLibraryEntry> MetadataSelectedLibrariesWhitelist { get; set; }

        bool MetadataIncludeAllOther { get; set; }

        bool IncludeAnnotations { get; set; }

        bool IncludeOverlay { get; set; }

        bool IncludeGuides { get; set; }
    }
}
