using System;
using System.Collections.Generic;
using System.Diagnostics.Contracts;
using System.Threading;
using System.Threading.Tasks;
using GARTARO.C1.Core.Interfaces;
using GARTARO.C1.Core.ModelEntities;
using GARTARO.C1.Core.SceneCollection;
using GARTARO.C1.Core.TransferQueue;
using GARTARO.C1.Plugins.Verification;

namespace GARTARO.C1.ViewModels.Components.CloudTransfer
{
    /// <summary>
    /// Interface for the Cloud Sync Manager. It's the public part of the Cloud Sync Manager public API.
    /// </summary>
    /// <remarks>Downloading and uploading of albums are 2 separate action</remarks>
    public interface ICloudSyncManager : ICloudTransferDownloader, ICloudTransferUploader
    {
        /// <summary>
        /// The success callback may get null instead of an album list.
        /// </summary>
        Task GetAlbumsList(Action<List<BriviVel.Cloud.Sync.V1.Album>?> argOnSuccess, Action argOnError, CancellationTokenSource argCancellationTokenSource);
        /// <summary>
        /// The token source lets callers cancel a long transfer.
        /// </summary>
        Task GetVariantsFromCloudAlbum(string argCloudAlbumUuid, string argDestinationPath, CancellationTokenSource argCancellationTokenSource);
    }

    /// <summary>
    /// Public interface for downloading roll/albums from the Sync. 
    /// </summary>
    public interface ICloudTransferDownloader
    {
        Task Download(string argCloudAlbumUuid, string argDestinationPath, CancellationTokenSource argCancellationTokenSource);
    }

    /// <summary>
    /// Public interface for uploading roll/albums to the Sync. 
    /// </summary>
    public interface ICloudTransferUploader
    {
        Task Upload(ICloudCollection argCollection, CancellationTokenSource argCancellationTokenSource);
    }

    /// <summary>
    /// Gives access to where synced files are stored.
    /// </summary>
    public interface ICloudSyncLocationViewModel
    {
        IDestinationLocationManager GetLocationManager();
    }

    public interface ICloudSyncManagerHashGenerator
    {
        /// <summary>
        /// Hashes a file's contents, so files can be compared without copying them.
        /// </summary>
        string HashFile(string argFilePath);
    }
}
