/*
 * Passes raw image transfers for cloud collections on to a downloader and an uploader. It returns
 * their tasks unchanged, so results, errors and cancellation all come from those two objects.
 */
using System.Threading;
using System.Threading.Tasks;
using GARTARO.C1.Core.ModelEntities;
using GARTARO.C1.Core.Sync.Interfaces;
using GARTARO.C1.ViewModels.Components.CloudTransfer;

namespace GARTARO.C1.ViewModels.Sync
{
    public class SyncImageRawHandler : ISyncImageRawHandler
    {
        private readonly ICloudTransferDownloader m_cloudTransferDownloader;
        private readonly ICloudTransferUploader m_cloudTransferUploader;

        /// <summary>
        /// Uses one cloud sync manager as both downloader and uploader; the explicit casts throw
        /// InvalidCastException if it does not implement both interfaces.
        /// </summary>
        public SyncImageRawHandler(ICloudSyncManager argCloudSyncManager)
            : this((ICloudTransferDownloader)argCloudSyncManager, (ICloudTransferUploader)argCloudSyncManager)
        {
        }

        public SyncImageRawHandler(ICloudTransferDownloader argCloudTransferDownloader, ICloudTransferUploader argCloudTransferUploader)
        {
            m_cloudTransferDownloader = argCloudTransferDownloader;
            m_cloudTransferUploader = argCloudTransferUploader;
        }

        public Task Download(string argCollectionUUID, string argDestinationFolder, CancellationTokenSource argCancellationTokenSource)
        {
            // The whole CancellationTokenSource is passed on unchanged, not just its token.
            return m_cloudTransferDownloader.Download(argCollectionUUID, argDestinationFolder, argCancellationTokenSource);
        }

        public Task Upload(ICloudCollection argCollection, CancellationTokenSource argCancellationTokenSource)
        {
            return m_cloudTransferUploader.Upload(argCollection, argCancellationTokenSource);
        }
    }
}
