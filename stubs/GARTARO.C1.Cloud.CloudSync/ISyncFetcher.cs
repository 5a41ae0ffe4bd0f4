// Stand-in for the cloud sync service's client (a server): the calls the cloud transfer makes. The program hands it in.
using System;
using System.Threading;
using System.Threading.Tasks;
using BriviVel.Cloud.Sync.V1;
using GARTARO.C1.Cloud.Fetcher;

namespace GARTARO.C1.Cloud.CloudSync
{
    /// <summary>
    /// Calls the cloud sync service; each call answers through its success or its error callback.
    /// </summary>
    public interface ISyncFetcher
    {
        Task AlbumList(AlbumListRequest argRequest, Action<AlbumListResponse?> argOnSuccess, Action<CloudFetcherError?> argOnError, CancellationToken argCancellationToken);

        Task VariantsState(VariantsStateRequest argRequest, Action<VariantsStateResponse?> argOnSuccess, Action<CloudFetcherError?> argOnError, CancellationToken argCancellationToken);

        Task AlbumCreate(AlbumCreateRequest argRequest, Action<AlbumCreateResponse?> argOnSuccess, Action<CloudFetcherError?> argOnError, CancellationToken argCancellationToken);

        Task BlobUpload(BlobUploadRequest argRequest, Action<BlobUploadResponse?> argOnSuccess, Action<CloudFetcherError?> argOnError, CancellationToken argCancellationToken);

        Task VariantUpload(VariantUploadRequest argRequest, Action<VariantUploadResponse?> argOnSuccess, Action<CloudFetcherError?> argOnError, CancellationToken argCancellationToken);

        Task AlbumSubmit(AlbumSubmitRequest argRequest, Action<AlbumSubmitResponse?> argOnSuccess, Action<CloudFetcherError?> argOnError, CancellationToken argCancellationToken);
    }
}
