using System.Threading;
using System.Threading.Tasks;
using GARTARO.C1.Core.ModelEntities;

namespace GARTARO.C1.Core.Sync.Interfaces
{
    /// <summary>
    /// Moves the raw images of a collection between the document and the cloud for the sync core.
    /// </summary>
    public interface ISyncImageRawHandler
    {
        Task Download(string argCollectionUUID, string argDestinationFolder, CancellationTokenSource argCancellationTokenSource);

        Task Upload(ICloudCollection argCollection, CancellationTokenSource argCancellationTokenSource);
    }
}
