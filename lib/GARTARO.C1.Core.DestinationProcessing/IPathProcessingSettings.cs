using System.ComponentModel;

namespace GARTARO.C1.Core.DestinationProcessing
{
    /// <summary>
    /// Where a process recipe writes its files and how it names them.
    /// </summary>
    public interface IPathProcessingSettings : INotifyPropertyChanged
    {
        DestinationRootFolder DestinationRootFolder { get; set; }

        /// <summary>
        /// The naming format of the output files.
        /// </summary>
        string DestinationFilename { get; set; }

        string DestinationSubFolder { get; set; }

        string DestinationCustomRootFolder { get; set; }

        ProcessedFileOverwriteAction FileOverwriteAction { get; set; }

        /// <summary>
        /// The format of the output files, which gives their names the extension.
        /// </summary>
        FileFormat FileType { get; }

        /// <summary>
        /// The settings as a whole: a change notification under this name tells that all of them
        /// may have changed.
        /// </summary>
        object DestinationAll { get; }
    }
}
