/*
 * Moves albums between local collections and the cloud sync service. It pages through the album
 * list, downloads every variant of a cloud album into a temporary folder before handing the files
 * to the import delegate, and uploads a local collection as a new album. Each fetcher call reports
 * through onSuccess and onError callbacks that write captured locals, such as page tokens and
 * error flags, which the code reads after the awaited call returns. Progress runs through an
 * activity whose cancel request cancels the shared CancellationTokenSource. Cancellation
 * exceptions are swallowed, while other failures are logged and shown through the error presenter.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using BriviVel.Cloud.Sync.V1;
using Variant = BriviVel.Cloud.Sync.V1.Variant;
using GARTARO.C1.Cloud.CloudSync;
using GARTARO.C1.Cloud.Fetcher;
using GARTARO.C1.Core;
using GARTARO.C1.Core.Interfaces;
using GARTARO.C1.Core.ModelEntities;
using GARTARO.C1.Framework;
using GARTARO.C1.Framework.Utilities;
using GARTARO.C1.Localization;
using GARTARO.C1.ModelEntities;

namespace GARTARO.C1.ViewModels.Components.CloudTransfer
{
    /// <summary>
    /// Cloud sync v2 implementation for uploading and downloading features.
    /// </summary>
    public class CloudSyncManager : ICloudSyncManager, ICloudTransferDownloader, ICloudTransferUploader
    {
        /// <summary>
        /// Written into the Source field of every album that Upload creates.
        /// </summary>
        private const string c_syncV2Source = "sync.v2";
        private readonly ISyncFetcher m_syncFetcher;
        private readonly IBlobFetcher m_blobFetcher;
        /// <summary>
        /// Receives the list of downloaded file paths and the destination path once an album
        /// download finishes without a fetch error.
        /// </summary>
        private readonly Action<IList<string>, string> m_importAction;
        private readonly IActivityManager? m_activityManager;
        /// <summary>
        /// Dereferenced with ! on the error paths, so it must be supplied whenever those paths can
        /// run; the same holds for m_activityManager in CreateActivity.
        /// </summary>
        private readonly ICloudSyncErrorDialogPresenter? m_errorPresenter;
        /// <summary>
        /// Returns null when the temporary folder cannot be created, which aborts a download before
        /// any request is sent.
        /// </summary>
        private readonly Func<string?> m_getTempFolder;
        private readonly ICloudSyncManagerHashGenerator m_hashGenerator;


        /// <summary>
        /// CloudSyncManager constructor.
        /// </summary>
        /// <param name="argSyncFetcher">Sync fetcher to be used.</param>
        /// <param name="argBlobFetcher">Blob fetcher to be used.</param>
        /// <param name="argImportAction">Import action delegate to be used when import takes place.</param>
        /// <param name="argActivityManager">Activity manager used to create new activities.</param>
        /// <param name="argErrorPresenter">Presenter for errors encountered when cloud operations are executed.</param>
        /// <param name="argGetTempFolder">Function for creating and getting path to the temp folder on the file system.</param>
        /// <param name="argHashGenerator">Utility class that generates the hash of a passed file.</param>
        public CloudSyncManager(
            ISyncFetcher argSyncFetcher,
            IBlobFetcher argBlobFetcher,
            Action<IList<string>, string> argImportAction,
            IActivityManager? argActivityManager,
            ICloudSyncErrorDialogPresenter? argErrorPresenter,
            Func<string?> argGetTempFolder,
            ICloudSyncManagerHashGenerator argHashGenerator)
        {
            m_importAction = argImportAction;
            m_syncFetcher = argSyncFetcher;
            m_blobFetcher = argBlobFetcher;
            m_activityManager = argActivityManager;
            m_errorPresenter = argErrorPresenter;
            m_getTempFolder = argGetTempFolder;
            m_hashGenerator = argHashGenerator;
        }

        /// <summary>
        /// CloudSyncManager constructor with <see cref="FileHashGenerator"/> set as default hash generator.
        /// </summary>
        /// <param name="argSyncFetcher">Sync fetcher to be used.</param>
        /// <param name="argBlobFetcher">Blob fetcher to be used.</param>
        /// <param name="argImportAction">Import action delegate to be used when import takes place.</param>
        /// <param name="argActivityManager">Activity manager used to create new activities.</param>
        /// <param name="argErrorPresenter">Presenter for errors encountered when cloud operations are executed.</param>
        /// <param name="argGetTempFolder">Function for creating and getting path to the temp folder on the file system.</param>
        public CloudSyncManager(
            ISyncFetcher argSyncFetcher,
            IBlobFetcher argBlobFetcher,
            Action<IList<string>, string> argImportAction,
            IActivityManager? argActivityManager,
            ICloudSyncErrorDialogPresenter? argErrorPresenter,
            Func<string?> argGetTempFolder)
            : this(
                  argSyncFetcher,
                  argBlobFetcher,
                  argImportAction,
                  argActivityManager,
                  argErrorPresenter,
                  argGetTempFolder,
                  argHashGenerator: new FileHashGenerator())
        {
        }

        /// <inheritdoc/>
        public async Task GetAlbumsList(
            Action<List<Album>?> argOnSuccess,
            Action argOnError,
            CancellationTokenSource argCancellationTokenSource)
        {
            // Pages are accumulated here and handed to argOnSuccess only after the last page.
            var mutableAlbums = new List<Album>();
            var nextPageToken = string.Empty;
            var errorOccured = false;

            do
            {
                // An error sets the flag that ends the loop, shows the dialog and notifies the
                // caller; argOnSuccess is then never called.
                Action<CloudFetcherError?> onError = (argCloudFetcherError) =>
                {
                    errorOccured = true;
                    m_errorPresenter!.DisplayErrorDialog(argCloudFetcherError);
                    argOnError.Invoke();
                };
                Action<AlbumListResponse?> onSuccess = (argResponse) =>
                {
                    // A null response is handled as an Unknown error, so it also triggers the
                    // dialog and argOnError.
                    if (argResponse == null)
                    {
                        onError(CloudFetcherError.Unknown);
                        return;
                    }

                    // An empty next-page token from the response is what ends the loop after a
                    // successful page.
                    nextPageToken = argResponse.NextPageToken;
                    mutableAlbums.AddRange(argResponse.Albums);
                };
                var albumListRequest = new AlbumListRequest
                {
                    NextPageToken = (string.IsNullOrEmpty(nextPageToken))
                        ? string.Empty
                        : nextPageToken,
                };

                await m_syncFetcher.AlbumList(albumListRequest, onSuccess, onError, argCancellationTokenSource.Token);
            }
            // Stops after the last page, on the first error, or when cancellation is requested
            // between pages.
            while (!string.IsNullOrEmpty(nextPageToken) &&
                   !errorOccured &&
                   !argCancellationTokenSource.IsCancellationRequested);

            // Cancellation returns without calling either callback, while an error has already
            // called argOnError.
            if (errorOccured || argCancellationTokenSource.IsCancellationRequested)
            {
                return;
            }

            argOnSuccess(mutableAlbums);
        }

        private async Task GetVariantsFromCloudAlbum(
            string argCloudAlbumUuid,
            string argDestinationPath,
            CancellationTokenSource argCancellationTokenSource,
            bool argShouldCreateVariantSettings = true)
        {
            Log.LogLineApplication($"Cloud Transfer: Download started for album with uuid {argCloudAlbumUuid}.");
            var tempDownloadPath = m_getTempFolder();
            if (tempDownloadPath == null)
            {
                Log.LogLineApplication(
                    $"Cloud Transfer: Failed to create temporary folder as part of retrieving variants for album with uuid {argCloudAlbumUuid}.");
                m_errorPresenter!.DisplayErrorDialog(CloudFetcherError.Unknown);
                return;
            }
            // Settings files go into a fixed subfolder of the temp folder, which is created here
            // whether or not settings will be written.
            string? systemFolderSettingsPath = CreateStructuredDirectoryToDownloadVariants(tempDownloadPath);
            // The progress activity is created once, on the first page that reports a non-zero
            // total, and is reused for later pages.
            bool shouldInitiateActivity = true;
            var downloadedFilesResults = DownloadResult.Empty;

            var nextPageToken = string.Empty;
            var errorOccured = false;
            IActivity? activity = null;

            try
            {
                VariantsStateRequest variantsRequest;
                Action<VariantsStateResponse?> onSuccess;

                do
                {
                    // Recreated for each page. It stays empty when the page fails, so
                    // DownloadVariants then returns the empty result.
                    var responseVariants = new List<Variant>();
                    variantsRequest = new VariantsStateRequest
                    {
                        Album = argCloudAlbumUuid,
                        NextPageToken = string.IsNullOrEmpty(nextPageToken)
                            ? string.Empty
                            : nextPageToken
                    };

                    Action<CloudFetcherError?> onError = (argCloudFetcherError) =>
                    {
                        errorOccured = true;
                        Log.LogLineApplication($"Cloud Transfer: Failed to retrieve variants of album: {argCloudAlbumUuid}, reason: {argCloudFetcherError?.ErrorCode}, reference: {argCloudFetcherError?.ErrorRefID}.");
                        m_errorPresenter!.DisplayErrorDialog(argCloudFetcherError ?? CloudFetcherError.Unknown);
                    };

                    onSuccess = (argResponse) =>
                    {
                        if (argResponse == null)
                        {
                            onError(CloudFetcherError.Unknown);
                            return;
                        }

                        Log.LogLineApplication($"Cloud Transfer: Retrieved {argResponse.Total} variants for album with uuid {argCloudAlbumUuid}.");
                        // If no page reports a total above zero, activity stays null and
                        // DownloadVariants skips every page, so the import receives an empty list.
                        if (shouldInitiateActivity &&
                            argResponse.Total > 0)
                        {
                            shouldInitiateActivity = false;
                            activity = CreateDownloadActivity(argResponse.Total, argCancellationTokenSource);
                        }

                        responseVariants.AddRange(argResponse.Variants);
                        nextPageToken = argResponse.NextPageToken;
                    };

                    await m_syncFetcher.VariantsState(variantsRequest, onSuccess, onError, argCancellationTokenSource.Token);

                    // Each page is downloaded before the next page is requested with the token
                    // stored by onSuccess.
                    var pageDownloadResult = await DownloadVariants(
                        responseVariants,
                        tempDownloadPath,
                        systemFolderSettingsPath,
                        activity,
                        argCancellationTokenSource,
                        argShouldCreateVariantSettings);
                    // Results are merged into a new record each page. For example, 3 files with 1
                    // failure plus 2 files with 0 failures gives 5 files and 1 failure.
                    downloadedFilesResults = new DownloadResult(
                        downloadedFilesResults.Files.Concat(pageDownloadResult.Files).ToList(),
                        downloadedFilesResults.FailuresCount + pageDownloadResult.FailuresCount);
                }
                while (!string.IsNullOrEmpty(nextPageToken) && !errorOccured);

                // A fetch error leaves without importing anything, including files from earlier
                // pages.
                if (errorOccured)
                {
                    return;
                }

                // Partial failures only show a count; the successfully downloaded files are still
                // imported.
                if (downloadedFilesResults.FailuresCount > 0)
                {
                    m_errorPresenter!.DisplayFailedToDownloadErrorDialog(downloadedFilesResults.FailuresCount);
                }

                m_importAction(downloadedFilesResults.Files, argDestinationPath);
            }
            catch (OperationCanceledException)
            {
                //Ignore exceptions thrown as a result of a cancellation.
            }
            catch (Exception argException)
            {
                Log.LogLineApplication($"Cloud Transfer: Failed to retrieve variants for album {argCloudAlbumUuid}, due to: {argException.Message}");
                m_errorPresenter!.DisplayErrorDialog(CloudFetcherError.Unknown);
            }
            finally
            {
                // Stops the activity on every exit path, including cancellation and the early
                // return on error.
                activity?.Stop();
            }
        }

        /// <inheritdoc/>
        public async Task GetVariantsFromCloudAlbum(
            string argCloudAlbumUuid,
            string argDestinationPath,
            CancellationTokenSource argCancellationTokenSource)
        {
            // Passes true, so a settings file is written for each variant alongside the download.
            await GetVariantsFromCloudAlbum(argCloudAlbumUuid, argDestinationPath, argCancellationTokenSource, true);
        }

        /// <inheritdoc/>
        public async Task Download(string argCloudAlbumUuid, string argDestinationPath, CancellationTokenSource argCancellationTokenSource)
        {
            // Same download path as GetVariantsFromCloudAlbum, but without writing settings files.
            await GetVariantsFromCloudAlbum(argCloudAlbumUuid, argDestinationPath, argCancellationTokenSource, false);
        }

        private void ThrowIfCancelledOrErrorOccured(CancellationTokenSource argCancellationTokenSource, CloudFetcherError? argError)
        {
            // Checks cancellation before the error, so a cancel takes precedence and ends in
            // Upload's silent cancellation handler.
            argCancellationTokenSource.Token.ThrowIfCancellationRequested();

            if (argError != null)
            {
                // This message-less exception only serves to reach Upload's general catch, which
                // reports the stored error.
                throw new Exception();
            }
        }

        /// <inheritdoc/>
        public async Task Upload(ICloudCollection argCollection, CancellationTokenSource argCancellationTokenSource)
        {
            // Copied once so the activity's step count matches the loop. An empty collection
            // returns before any activity or request is created.
            var onlineImages = argCollection.Images.ToArray();

            if (onlineImages.Length == 0)
            {
                return;
            }

            var activity = CreateUploadActivity(onlineImages.Length, argCancellationTokenSource);
            // The lowercased UUID serves both as the album UUID and as each variant's album
            // reference.
            string collectionUUID = argCollection.UUID.ToString().ToLower();

            // utilize the flag that is shared by CreateNewAlbum and BlobUpload/VariantUpload
            CloudFetcherError? error = null;
            try
            {
                // Only records the error. It is acted on at the next
                // ThrowIfCancelledOrErrorOccured call, not at the failing call.
                Action<CloudFetcherError?> onError = (argCloudFetcherError) =>
                {
                    error = argCloudFetcherError;
                };

                Album album = new Album { Uuid = collectionUUID, DisplayName = argCollection.Name, Source = c_syncV2Source };
                var albumCreateRequest = new AlbumCreateRequest { Album = album };
                Action<AlbumCreateResponse?> onSuccessCreated = (_) => {};
                // A failed album create is noticed at the start of the first image iteration,
                // before any blob is requested.
                await m_syncFetcher.AlbumCreate(albumCreateRequest, onSuccessCreated, onError, argCancellationTokenSource.Token);
                Log.LogLineApplication($"Cloud Transfer: Created album {albumCreateRequest.Album.Uuid}.");

                // upload each image separately
                foreach (var image in onlineImages)
                {
                    ThrowIfCancelledOrErrorOccured(argCancellationTokenSource, error);

                    string rawFileName = image.DisplayNameWithExtension;
                    // Directory and file name are concatenated directly, so PathToImageDirectory
                    // needs its trailing separator.
                    string imageFilePath = image.PathToImageDirectory + rawFileName;
                    string imageUUID = image.UUID.ToString().ToLower();
                    // upload blob, if needed
                    var blobUploadRequest = new BlobUploadRequest
                        {
                            Uuid = imageUUID, Filename = rawFileName,
                            Md5Digest = m_hashGenerator.HashFile(imageFilePath)
                        };
                    BlobUploadResponse? blobUploadResponse = null;
                    activity.Detail = string.Format(Localize.CLOUD_SYNC_V2_MANAGER_UPLOAD_WITH_PROGRESS_ACTIVITY_MESSAGE, activity.CurrentStep, activity.TotalSteps, blobUploadRequest.Filename);
                    // Stays null when the blob request fails, which skips the variant upload and
                    // the progress step for this image.
                    Action<BlobUploadResponse?> onSuccessBlob = (r) => blobUploadResponse = r;
                    await m_syncFetcher.BlobUpload(blobUploadRequest, onSuccessBlob, onError, argCancellationTokenSource.Token);
                    Log.LogLineApplication($"Cloud Transfer: Requested blob upload for image {imageUUID}.");

                    if (blobUploadResponse != null)
                    {
                        // Only the Required state sends the local file to the URL from the
                        // response; otherwise only the variant record is uploaded.
                        if (blobUploadResponse.BlobState == BlobUploadResponse.Types.BlobState.Required)
                        {
                            Log.LogLineApplication($"Cloud Transfer: Upload needed for image {imageUUID}, uploading file.");
                            await UploadRawImage(blobUploadResponse.Url, imageFilePath, argCancellationTokenSource);
                        }

                        // upload variants, ready after returning
                        Variant variant = new Variant {Uuid = imageUUID, Album = collectionUUID, DisplayName = image.DisplayName, Raw = new RawImage {Uuid = blobUploadRequest.Uuid, Filename = blobUploadRequest.Filename } };
                        // The variant refers to the raw blob through the same UUID and file name
                        // sent in the blob request.
                        var variantUploadRequest = new VariantUploadRequest { Variant = variant };
                        Action<VariantUploadResponse?> onSuccessVariants = (_) => {};
                        Log.LogLineApplication($"Cloud Transfer: Uploading variant for image {imageUUID}.");
                        await m_syncFetcher.VariantUpload(variantUploadRequest, onSuccessVariants, onError, argCancellationTokenSource.Token);
                        // Advanced only after the variant request, so an image whose blob request
                        // failed leaves progress one step short.
                        activity.CurrentStep++;
                    }
                }

                // result validation
                ThrowIfCancelledOrErrorOccured(argCancellationTokenSource, error);

                // album submit
                var albumSubmitRequest = new AlbumSubmitRequest { Uuid = albumCreateRequest.Album.Uuid };
                Action<AlbumSubmitResponse?> onSuccessAlbum = (_) => {};
                // Submit runs only after every image has passed the checks, and its own error is
                // checked right after.
                await m_syncFetcher.AlbumSubmit(albumSubmitRequest, onSuccessAlbum, onError, argCancellationTokenSource.Token);
                ThrowIfCancelledOrErrorOccured(argCancellationTokenSource, error);
                Log.LogLineApplication($"Cloud Transfer: Album submitted for {collectionUUID}.");
            }
            catch (OperationCanceledException)
            {
                //Ignore exceptions thrown as a result of a cancellation.
            }
            catch (Exception argException)
            {
                // Logs the stored fetcher error codes. These are empty when the exception came
                // from elsewhere, such as hashing the file or the raw upload.
                Log.LogLineApplication($"Cloud Transfer: Failed to upload album {collectionUUID}, due to: {argException.Message} reason: {error?.ErrorCode}, reference: {error?.ErrorRefID}");
                m_errorPresenter!.DisplayErrorDialog(error ?? CloudFetcherError.Unknown);
            }
            finally
            {
                // Runs on every exit, including cancellation.
                activity.Stop();
            }
        }

        /// <inheritdoc/>
        public async Task<DownloadResult> DownloadVariants(
            IList<Variant> argVariantsList,
            string argDownloadPath,
            string? argSystemSettingsPath,
            IActivity? activity,
            CancellationTokenSource argCancellationTokenSource,
            bool argShouldCreateVariantSettings = true)
        {
            // Without a progress activity nothing is downloaded, and the shared empty result is
            // returned.
            if (argVariantsList.Count == 0 || activity == null)
            {
                return DownloadResult.Empty;
            }

            var failedImagesCounter = 0;
            var downloadedFilesList = new List<string>();

            // Pairs each variant with its zero-based index, which is used only in log and error
            // messages.
            foreach (var variant in argVariantsList.Select((value, index) => new {value, index}))
            {
                argCancellationTokenSource.Token.ThrowIfCancellationRequested();

                activity.Detail = string.Format(Localize.CLOUD_SYNC_V2_MANAGER_DOWNLOAD_WITH_PROGRESS_ACTIVITY_MESSAGE, activity.CurrentStep, activity.TotalSteps, variant.value.Raw.Filename);

                Log.LogLineApplication($"Cloud Transfer: Downloading variant {variant.index} out of {argVariantsList.Count}.");
                string? imagePath;

                try
                {
                    // A raw file name that resolves outside the download folder throws here and is
                    // counted as a failure, like a failed download.
                    var tempRawSystemPath = CombineWithinFolder(argDownloadPath, variant.value.Raw.Filename)
                        ?? throw new InvalidOperationException($"File name of variant {variant.index} points outside the download folder.");
                    imagePath = await DownloadRawImage(tempRawSystemPath, variant.value, argCancellationTokenSource);
                    Log.LogLineApplication($"Cloud Transfer: Downloaded variant {variant.index} to {imagePath}.");
                    downloadedFilesList.Add(imagePath);
                }
                catch
                {
                    // The bare catch also takes cancellation exceptions thrown by the download.
                    // Such an item is counted as failed, and the check below then ends the loop.
                    Interlocked.Increment(ref failedImagesCounter);
                    Log.LogLineApplication($"Cloud Transfer: Failed to download variant {variant.index}");
                }

                argCancellationTokenSource.Token.ThrowIfCancellationRequested();

                // Settings are written even when this variant's raw download failed.
                if (argShouldCreateVariantSettings)
                {
                    await CreateVariantSettings(argSystemSettingsPath, variant.value, argCancellationTokenSource);
                    argCancellationTokenSource.Token.ThrowIfCancellationRequested();
                }

                // Advanced for failed items too, so the step count follows items processed.
                activity.CurrentStep++;
            }

            return new DownloadResult(downloadedFilesList, failedImagesCounter);
        }

        private async Task<string?> DownloadRawImage(
            string argTempRawSystemPath,
            Variant argVariant,
            CancellationTokenSource argCancellationTokenSource)
        {
            // Downloads from the URL in the variant's raw image record to the checked path. The
            // returned path is the one added to the import list.
            return await m_blobFetcher.Download(
                argVariant.Raw.Url,
                argTempRawSystemPath,
                argCancellationTokenSource.Token);
        }

        private async Task UploadRawImage(
            string argFileUrl,
            string argFilePath,
            CancellationTokenSource argCancellationTokenSource)
        {
            await m_blobFetcher.Upload(
                argFileUrl,
                argFilePath,
                argCancellationTokenSource.Token);
        }

        private async Task CreateVariantSettings(
            string? argTempSystemFolderSettings,
            Variant argVariant,
            CancellationTokenSource argCancellationTokenSource)
        {
            // The settings file name is the raw file name plus .cos; with no raw image it is just
            // .cos.
            var systemSettingsPath = CombineWithinFolder(argTempSystemFolderSettings, argVariant.Raw?.Filename + ".cos");
            if (systemSettingsPath == null)
            {
                Log.LogLineApplication($"Cloud Transfer: Skipped settings for variant {argVariant.Uuid}, file name points outside the settings folder.");
                return;
            }
            argCancellationTokenSource.Token.ThrowIfCancellationRequested();
            // File.CreateText overwrites an existing file of the same name.
            using var streamWriter = File.CreateText(systemSettingsPath);
            await streamWriter.WriteAsync(argVariant.Settings);
        }

        /// <summary>
        /// Returns the combined path only when its full form stays inside the folder, otherwise
        /// null. For example, folder C:\tmp with ..\x.jpg resolves to C:\x.jpg, which lacks the
        /// prefix C:\tmp\ and gives null, while a.jpg gives C:\tmp\a.jpg.
        /// </summary>
        private static string? CombineWithinFolder(string? argFolder, string? argFileName)
        {
            var combinedPath = Path.Combine(argFolder!, argFileName ?? string.Empty);
            var fullFolder = Path.GetFullPath(argFolder!);
            // The trailing separator keeps a sibling folder such as C:\tmp2 from matching the
            // folder C:\tmp.
            var folderPrefix = fullFolder.EndsWith(Path.DirectorySeparatorChar.ToString())
                ? fullFolder
                : fullFolder + Path.DirectorySeparatorChar;
            // A rooted file name replaces the folder in Path.Combine, so that case is caught by
            // this check as well.
            var fullPath = Path.GetFullPath(combinedPath);

            // The combined path is returned as built, not the normalized full path used for the
            // check.
            return fullPath.StartsWith(folderPrefix, StringComparison.OrdinalIgnoreCase) ? combinedPath : null;
        }

        /// <inheritdoc/>
        public string? CreateStructuredDirectoryToDownloadVariants(string argTempSystemFolderPath)
        {
            // A fixed relative subpath with backslash separators. Directory.CreateDirectory
            // creates any missing parents and does nothing when the folder already exists.
            var absoluteSettingsDirectoryPath = Path.Combine(argTempSystemFolderPath, "BriviVel\\Settings153");
            Directory.CreateDirectory(absoluteSettingsDirectoryPath);

            return absoluteSettingsDirectoryPath;
        }

        private IActivity? CreateActivity(string argType, string argTitle, long argTotalSteps, CancellationTokenSource argCancellationTokenSource)
        {
            // The title is passed twice in the array, and the remaining arguments are the same for
            // download and upload.
            var requestedActivity = m_activityManager!.CreateNewActivity(argType,
                new[] { argTitle, argTitle },
                argTotalSteps,
                null,
                true,
                true);

            // Progress starts at zero; callers increment CurrentStep once per image.
            requestedActivity.CurrentStep = 0.00;

            // Cancelling the token source here is how a user cancel on the activity reaches the
            // download and upload loops.
            requestedActivity.ActivityStateChanged += (_, argEventArgs) =>
            {
                if (argEventArgs.State == ActivityState.CancelRequested)
                {
                    Log.LogLineApplication("Cloud Transfer: Cancelled by the user.");
                    argCancellationTokenSource.Cancel();
                }
            };

            requestedActivity.Start();
            return requestedActivity;
        }

        private IActivity? CreateDownloadActivity(long argTotalSteps, CancellationTokenSource argCancellationTokenSource)
        {
            // A fresh GUID prefix makes each activity type string distinct.
            return CreateActivity($"{Guid.NewGuid()}DownloadFromCloudActivity", Localize.CLOUD_SYNC_MANAGER_ACTIVITY_MESSAGE, argTotalSteps, argCancellationTokenSource);
        }

        private IActivity? CreateUploadActivity(long argTotalSteps, CancellationTokenSource argCancellationTokenSource)
        {
            return CreateActivity($"{Guid.NewGuid()}UploadFromCloudActivity", Localize.CLOUD_SYNC_V2_MANAGER_UPLOAD_ACTIVITY_MESSAGE, argTotalSteps, argCancellationTokenSource);
        }
    }

    /// <summary>
    /// Default hash generator used by the shorter constructor. It returns the MD5 hash that Upload
    /// sends as Md5Digest.
    /// </summary>
    internal class FileHashGenerator : ICloudSyncManagerHashGenerator
    {
        public string HashFile(string argFilePath) => HashGenerator.Md5Hash(argFilePath);
    }
}
