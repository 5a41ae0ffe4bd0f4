// Stand-in for the live-sharing service's client (a server): the calls the live components make. The program hands it in.
using System;
using System.Collections.Generic;
using System.Net;
using System.Threading;
using System.Threading.Tasks;
using CaptureOne.Cloud;

namespace GARTARO.C1.Cloud.Fetcher
{
    /// <summary>
    /// Calls the live-sharing service; each call answers through its success or its error callback.
    /// </summary>
    public interface ILiveFetcher : IDisposable
    {
        Task List(CloudSessionListRequest argRequest, Action<CloudSessionListResponse> argOnSuccess, Action<CloudFetcherError> argOnError, CancellationToken argCancellationToken);

        Task ProjectList(ProjectListRequest argRequest, Action<ProjectListResponse> argOnSuccess, Action<CloudFetcherError> argOnError, CancellationToken argCancellationToken);

        Task ProjectCreate(ProjectCreateRequest argRequest, Action<ProjectCreateResponse> argOnSuccess, Action<CloudFetcherError> argOnError, Dictionary<string, string> argAnalyticsCustomHeader);

        Task ProjectDelete(ProjectDeleteRequest argRequest, Action<ProjectDeleteResponse> argOnSuccess, Action<CloudFetcherError> argOnError, Dictionary<string, string> argAnalyticsCustomHeader);

        Task BulkCreate(BulkSessionCreateRequest argRequest, Action<BulkSessionCreateResponse> argOnSuccess, Action<CloudFetcherError> argOnError, Dictionary<string, string> argAnalyticsCustomHeader);

        Task CollectionStatus(CollectionStatusRequest argRequest, Action<CollectionStatusResponse> argOnSuccess, Action<CloudFetcherError> argOnError);

        Task ProjectStatus(ProjectStatusRequest argRequest, Action<ProjectStatusResponse> argOnSuccess, Action<CloudFetcherError> argOnError);

        /// <summary>
        /// Fetches the thumbnail image of a session as encoded image bytes.
        /// </summary>
        Task Thumbnail(string argUuid, Action<byte[]> argOnSuccess, Action<CloudFetcherError> argOnError, CancellationToken argCancellationToken);

        /// <summary>
        /// Fetches the thumbnail image of a project as encoded image bytes.
        /// </summary>
        Task ProjectThumbnail(string argUuid, Action<byte[]> argOnSuccess, Action<CloudFetcherError> argOnError, CancellationToken argCancellationToken);

        bool IsSuccessfulStatus(HttpStatusCode argStatusCode);
    }
}
