using System.Collections.Generic;
using System.Collections.Immutable;

namespace GARTARO.C1.ViewModels.Components.CloudTransfer
{
    /// <summary>
    /// Data class holding all information associated with downloading cloud variants
    /// </summary>
    public record DownloadResult
    {
        /// <summary>
        /// List of successfully downloaded files
        /// </summary>
        public IList<string> Files { get; }

        /// <summary>
        /// Count of files failed to download
        /// </summary>
        public int FailuresCount { get; }

        /// <summary>
        /// Creates a result from the downloaded files and the count of failed downloads.
        /// </summary>
        /// <param name="argFiles"> List of successfully downloaded files </param>
        /// <param name="argFailuresCount"> Count of files failed to download </param>
        public DownloadResult(IList<string> argFiles, int argFailuresCount = 0)
        {
            // Files is stored as passed in, not copied. Empty holds an ImmutableList, so adding to
            // Empty.Files throws NotSupportedException. Callers build a new result instead.
            Files = argFiles;
            FailuresCount = argFailuresCount;
        }

        /// <summary>
        /// Default empty result that serves as a helper entity
        /// </summary>
        public static readonly DownloadResult Empty = new(new List<string>().ToImmutableList());
    }
}
