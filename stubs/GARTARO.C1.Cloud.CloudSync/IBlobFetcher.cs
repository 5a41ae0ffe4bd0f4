// Stand-in for the cloud file-storage client (a server): raw files moved to and from storage addresses. The program hands it in.
using System.Threading;
using System.Threading.Tasks;

namespace GARTARO.C1.Cloud.CloudSync
{
    /// <summary>
    /// Moves raw files between the file system and the cloud file storage.
    /// </summary>
    public interface IBlobFetcher
    {
        /// <summary>
        /// Downloads the file at <paramref name="argUrl"/> to <paramref name="argFilePath"/> and returns the path written.
        /// </summary>
        Task<string?> Download(string argUrl, string argFilePath, CancellationToken argCancellationToken);

        Task Upload(string argUrl, string argFilePath, CancellationToken argCancellationToken);
    }
}
