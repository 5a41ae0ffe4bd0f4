/*
 * Tests the cloud sync manager's album listing, album download and album upload against
 * substitutes for the sync and blob fetchers, the activity manager, the error presenter and the
 * hash generator. xUnit creates a new instance for each test, so each test gets a new manager over
 * its own temporary folder, and Dispose deletes that folder with everything in it. The Answer
 * helpers script the fetchers. A service call passes its response to the manager through the
 * callback given as its second argument, chosen by the page token in the request, so the tokens
 * the manager sends drive the paging. Imports are recorded rather than carried out, so the tests
 * check what would have been imported, which dialogs the presenter was asked to show and how the
 * activity progressed.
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
using GARTARO.C1.ViewModels.Components.CloudTransfer;
using GARTARO.C1.ViewModels.Sync;
using NSubstitute;
using Xunit;

namespace GARTARO.C1.ViewModels.Tests
{
    public class CloudTransferTests : IDisposable
    {
        private readonly ISyncFetcher m_syncFetcher = Substitute.For<ISyncFetcher>();
        private readonly IBlobFetcher m_blobFetcher = Substitute.For<IBlobFetcher>();
        private readonly IActivityManager m_activityManager = Substitute.For<IActivityManager>();
        private readonly IActivity m_activity = Substitute.For<IActivity>();
        private readonly ICloudSyncErrorDialogPresenter m_presenter = Substitute.For<ICloudSyncErrorDialogPresenter>();
        private readonly ICloudSyncManagerHashGenerator m_hashGenerator = Substitute.For<ICloudSyncManagerHashGenerator>();
        /// <summary>
        /// Holds every call the manager makes to its import callback. Tests count these calls and
        /// inspect the files and destination folder of each; an empty list means nothing was
        /// imported.
        /// </summary>
        private readonly List<(IList<string> Files, string Destination)> m_imports = new();
        /// <summary>
        /// The GUID makes the folder name unique to each test instance, so runs never share
        /// downloaded files. The manager gets this folder through the folder factory passed to its
        /// constructor.
        /// </summary>
        private readonly string m_tempFolder = Path.Combine(Path.GetTempPath(), "cloudtransfer-" + Guid.NewGuid().ToString("N"));
        private readonly CloudSyncManager m_manager;

        public CloudTransferTests()
        {
            Directory.CreateDirectory(m_tempFolder);
            // The same activity substitute comes back for any arguments. Tests can then read its
            // CurrentStep, raise its state-change event and check that Stop was called.
            m_activityManager.CreateNewActivity(default!, default!, default, default, default, default).ReturnsForAnyArgs(m_activity);
            // The folder factory always returns the temporary folder. Downloads and the settings
            // folder the manager derives from it therefore stay inside the folder that Dispose
            // removes.
            m_manager = new CloudSyncManager(m_syncFetcher, m_blobFetcher, (argFiles, argDestination) => m_imports.Add((argFiles, argDestination)),
                m_activityManager, m_presenter, () => m_tempFolder, m_hashGenerator);
        }

        public void Dispose()
        {
            // The delete is recursive because the download tests leave files and a settings
            // subfolder behind.
            Directory.Delete(m_tempFolder, true);
        }

        /// <summary>
        /// The album list service answers from the pages, keyed by the page token asked for.
        /// </summary>
        private List<string> AnswerAlbumPages(Dictionary<string, AlbumListResponse?> argPages)
        {
            // Returned so a test can check which page tokens were requested and in what order. The
            // first request is expected to carry the empty token.
            var askedTokens = new List<string>();
            m_syncFetcher.AlbumList(default!, default!, default!, default).ReturnsForAnyArgs(c =>
            {
                var token = c.ArgAt<AlbumListRequest>(0).NextPageToken;
                askedTokens.Add(token);
                // The page reaches the manager through the success callback, not through the
                // returned task. A null entry passes a null response, and a token missing from the
                // dictionary throws KeyNotFoundException inside the call.
                c.ArgAt<Action<AlbumListResponse?>>(1)(argPages[token]);
                return Task.CompletedTask;
            });
            return askedTokens;
        }

        /// <summary>
        /// An empty next-page token marks the last page; the album tests expect paging to stop
        /// there.
        /// </summary>
        private static AlbumListResponse AlbumPage(string argNextPageToken, params string[] argUuids)
        {
            var page = new AlbumListResponse { NextPageToken = argNextPageToken };
            page.Albums.AddRange(argUuids.Select(uuid => new Album { Uuid = uuid }));
            return page;
        }

        /// <summary>
        /// The variants service answers from the pages, keyed by the page token asked for.
        /// </summary>
        private void AnswerVariantPages(Dictionary<string, VariantsStateResponse> argPages)
        {
            m_syncFetcher.VariantsState(default!, default!, default!, default).ReturnsForAnyArgs(c =>
            {
                // Same scheme as the album pages, except that the requested tokens are not
                // recorded.
                c.ArgAt<Action<VariantsStateResponse?>>(1)(argPages[c.ArgAt<VariantsStateRequest>(0).NextPageToken]);
                return Task.CompletedTask;
            });
        }

        /// <summary>
        /// Each variant uses its file name as its UUID, gets settings text built from that name and
        /// a blob URL of "blob/" plus the name, so every download can be traced back to a file.
        /// argTotal is the total the service reports for the whole album.
        /// </summary>
        private static VariantsStateResponse VariantPage(long argTotal, string argNextPageToken, params string[] argFileNames)
        {
            var page = new VariantsStateResponse { Total = argTotal, NextPageToken = argNextPageToken };
            page.Variants.AddRange(argFileNames.Select(name => new Variant
            {
                Uuid = name, Settings = "settings of " + name, Raw = new RawImage { Filename = name, Url = "blob/" + name }
            }));
            return page;
        }

        /// <summary>
        /// The blob storage writes each downloaded file where it is asked to, except the files named to fail.
        /// </summary>
        private void AnswerBlobDownloads(params string[] argFailingUrls)
        {
            // For each successful download, writes the URL into the requested path and returns
            // that path. URLs in the failing list instead return a task faulted with an
            // IOException.
            m_blobFetcher.Download(default!, default!, default).ReturnsForAnyArgs(c =>
            {
                var url = c.ArgAt<string>(0);
                if (argFailingUrls.Contains(url))
                {
                    return Task.FromException<string?>(new IOException("not found"));
                }
                var path = c.ArgAt<string>(1);
                File.WriteAllText(path, url);
                return Task.FromResult<string?>(path);
            });
        }

        /// <summary>
        /// Two pages, with a and b on the first and c on the second. The manager must request ""
        /// and then "page2", then hand all three albums to the success callback in a single call
        /// after the last page. The error callback fails the test.
        /// </summary>
        [Fact]
        public async Task GetAlbumsList_HandsOverAllPagesOnceAfterTheLast()
        {
            var askedTokens = AnswerAlbumPages(new Dictionary<string, AlbumListResponse?>
            {
                [""] = AlbumPage("page2", "a", "b"),
                ["page2"] = AlbumPage("", "c"),
            });
            var received = new List<List<Album>?>();

            await m_manager.GetAlbumsList(received.Add, () => Assert.Fail("error"), new CancellationTokenSource());

            Assert.Equal(new[] { "", "page2" }, askedTokens);
            var albums = Assert.Single(received);
            Assert.Equal(new[] { "a", "b", "c" }, albums!.Select(a => a.Uuid));
        }

        /// <summary>
        /// A null second page counts as an error. The error callback runs once, the success
        /// callback never runs, and the presenter shows the Unknown error dialog once.
        /// </summary>
        [Fact]
        public async Task GetAlbumsList_NullPageIsAnErrorAndNothingIsHandedOver()
        {
            AnswerAlbumPages(new Dictionary<string, AlbumListResponse?> { [""] = AlbumPage("page2", "a"), ["page2"] = null });
            var errors = 0;

            await m_manager.GetAlbumsList(_ => Assert.Fail("success"), () => errors++, new CancellationTokenSource());

            Assert.Equal(1, errors);
            m_presenter.Received(1).DisplayErrorDialog(CloudFetcherError.Unknown);
        }

        /// <summary>
        /// Three variants on two pages are downloaded into the temporary folder and imported in
        /// page order, in one call, to the given destination. Each variant's settings are written
        /// to its name plus ".cos" in the folder that CreateStructuredDirectoryToDownloadVariants
        /// returns for the temporary folder. CurrentStep ends at 3, matching the three files, and
        /// no error dialog appears.
        /// </summary>
        [Fact]
        public async Task GetVariantsFromCloudAlbum_DownloadsEveryPageWithSettingsAndImportsIt()
        {
            AnswerVariantPages(new Dictionary<string, VariantsStateResponse>
            {
                [""] = VariantPage(3, "page2", "a.iiq", "b.iiq"),
                ["page2"] = VariantPage(3, "", "c.iiq"),
            });
            AnswerBlobDownloads();

            await m_manager.GetVariantsFromCloudAlbum("album", "destination", new CancellationTokenSource());

            var import = Assert.Single(m_imports);
            Assert.Equal("destination", import.Destination);
            Assert.Equal(new[] { "a.iiq", "b.iiq", "c.iiq" }, import.Files.Select(Path.GetFileName));
            Assert.All(import.Files, file => Assert.StartsWith(m_tempFolder, file));
            var settingsFolder = m_manager.CreateStructuredDirectoryToDownloadVariants(m_tempFolder)!;
            Assert.Equal("settings of c.iiq", File.ReadAllText(Path.Combine(settingsFolder, "c.iiq.cos")));
            Assert.Equal(3.0, m_activity.CurrentStep);
            m_presenter.DidNotReceiveWithAnyArgs().DisplayErrorDialog(default!);
        }

        /// <summary>
        /// b fails to download, and the test expects the name with a parent-folder part to be
        /// counted as failed as well, which gives 2. Only a.iiq is imported, and the settings
        /// folder stays empty, so no settings file is written even for a.
        /// </summary>
        [Fact]
        public async Task Download_CountsFilesThatFailAndImportsTheRestWithoutSettings()
        {
            AnswerVariantPages(new Dictionary<string, VariantsStateResponse> { [""] = VariantPage(3, "", "a.iiq", "b.iiq", "../c.iiq") });
            AnswerBlobDownloads("blob/b.iiq");

            await m_manager.Download("album", "destination", new CancellationTokenSource());

            var import = Assert.Single(m_imports);
            Assert.Equal(new[] { "a.iiq" }, import.Files.Select(Path.GetFileName));
            m_presenter.Received(1).DisplayFailedToDownloadErrorDialog(2);
            Assert.Empty(Directory.GetFiles(m_manager.CreateStructuredDirectoryToDownloadVariants(m_tempFolder)!));
        }

        [Fact]
        public async Task Download_CancelledByTheUserImportsNothingAndShowsNoError()
        {
            AnswerVariantPages(new Dictionary<string, VariantsStateResponse> { [""] = VariantPage(2, "", "a.iiq", "b.iiq") });
            // The first download raises CancelRequested on the activity. The manager is expected
            // to start no further download, import nothing, make no call at all to the presenter
            // and stop the activity once.
            m_blobFetcher.Download(default!, default!, default).ReturnsForAnyArgs(c =>
            {
                m_activity.ActivityStateChanged += Raise.EventWith(new ActivityStateChangedEventArgs(ActivityState.CancelRequested));
                return Task.FromResult<string?>(c.ArgAt<string>(1));
            });

            await m_manager.Download("album", "destination", new CancellationTokenSource());

            Assert.Empty(m_imports);
            Assert.Empty(m_presenter.ReceivedCalls());
            await m_blobFetcher.ReceivedWithAnyArgs(1).Download(default!, default!, default);
            m_activity.Received(1).Stop();
        }

        /// <summary>
        /// Builds a collection of image substitutes. A name marked Required ends in ".required",
        /// which AnswerBlobStates answers with the Required state; the others end in ".known".
        /// Every image lies under "folder/", and the test expects the manager to join that
        /// directory and the name with its extension into the file path.
        /// </summary>
        private static ICloudCollection CollectionWith(Guid argUuid, params (string Name, bool Required)[] argImages)
        {
            var images = argImages.Select(i =>
            {
                var image = Substitute.For<IImage>();
                image.UUID.Returns(Guid.NewGuid());
                image.DisplayName.Returns(i.Name);
                image.DisplayNameWithExtension.Returns(i.Name + (i.Required ? ".required" : ".known"));
                image.PathToImageDirectory.Returns("folder/");
                return image;
            }).ToArray();
            var collection = Substitute.For<ICloudCollection>();
            collection.UUID.Returns(argUuid);
            collection.Name.Returns("Shoot");
            collection.Images.Returns(images);
            return collection;
        }

        private void AnswerBlobStates()
        {
            // The hash is the file path prefixed with "md5 of ", so the upload assertions can tell
            // which file was hashed.
            m_hashGenerator.HashFile(default!).ReturnsForAnyArgs(c => "md5 of " + c.ArgAt<string>(0));
            m_syncFetcher.BlobUpload(default!, default!, default!, default).ReturnsForAnyArgs(c =>
            {
                var request = c.ArgAt<BlobUploadRequest>(0);
                // Only names ending in ".required" are reported as needing their bytes; the others
                // get Unspecified. Every answer carries the upload URL "upload/" plus the file
                // name.
                var required = request.Filename.EndsWith(".required");
                c.ArgAt<Action<BlobUploadResponse?>>(1)(new BlobUploadResponse
                {
                    BlobState = required ? BlobUploadResponse.Types.BlobState.Required : BlobUploadResponse.Types.BlobState.Unspecified,
                    Url = "upload/" + request.Filename
                });
                return Task.CompletedTask;
            });
        }

        /// <summary>
        /// Expects the album to be created with the collection's UUID in lower case and the name
        /// "Shoot", and one blob request per image carrying its hash. Only the Required file's
        /// bytes are sent, each of the two images gets a variant upload, and the album is submitted
        /// once.
        /// </summary>
        [Fact]
        public async Task Upload_CreatesTheAlbumAndSendsEachFileWithItsHash()
        {
            var uuid = Guid.NewGuid();
            AnswerBlobStates();

            // The upload starts through SyncImageRawHandler over the manager; the checks below
            // look at the fetchers the manager was given.
            await new SyncImageRawHandler(m_manager).Upload(CollectionWith(uuid, ("a", true), ("b", false)), new CancellationTokenSource());

            var album = uuid.ToString().ToLower();
            await m_syncFetcher.Received(1).AlbumCreate(Arg.Is<AlbumCreateRequest>(r => r.Album.Uuid == album && r.Album.DisplayName == "Shoot"),
                Arg.Any<Action<AlbumCreateResponse?>>(), Arg.Any<Action<CloudFetcherError?>>(), Arg.Any<CancellationToken>());
            await m_syncFetcher.Received(1).BlobUpload(Arg.Is<BlobUploadRequest>(r => r.Filename == "a.required" && r.Md5Digest == "md5 of folder/a.required"),
                Arg.Any<Action<BlobUploadResponse?>>(), Arg.Any<Action<CloudFetcherError?>>(), Arg.Any<CancellationToken>());
            await m_syncFetcher.Received(1).BlobUpload(Arg.Is<BlobUploadRequest>(r => r.Filename == "b.known" && r.Md5Digest == "md5 of folder/b.known"),
                Arg.Any<Action<BlobUploadResponse?>>(), Arg.Any<Action<CloudFetcherError?>>(), Arg.Any<CancellationToken>());
            await m_blobFetcher.Received(1).Upload("upload/a.required", "folder/a.required", Arg.Any<CancellationToken>());
            await m_blobFetcher.DidNotReceive().Upload("upload/b.known", Arg.Any<string>(), Arg.Any<CancellationToken>());
            await m_syncFetcher.Received(2).VariantUpload(Arg.Is<VariantUploadRequest>(r => r.Variant.Album == album),
                Arg.Any<Action<VariantUploadResponse?>>(), Arg.Any<Action<CloudFetcherError?>>(), Arg.Any<CancellationToken>());
            await m_syncFetcher.Received(1).AlbumSubmit(Arg.Is<AlbumSubmitRequest>(r => r.Uuid == album),
                Arg.Any<Action<AlbumSubmitResponse?>>(), Arg.Any<Action<CloudFetcherError?>>(), Arg.Any<CancellationToken>());
        }

        /// <summary>
        /// AlbumCreate reports an error through its error callback, the third argument. After that
        /// no blob request is sent and the album is not submitted, the presenter shows that same
        /// error object, and the activity is stopped.
        /// </summary>
        [Fact]
        public async Task Upload_StopsWhenTheAlbumCannotBeCreated()
        {
            var error = new CloudFetcherError(ErrorCode.Unknown) { ErrorRefID = "ref" };
            m_syncFetcher.AlbumCreate(default!, default!, default!, default).ReturnsForAnyArgs(c =>
            {
                c.ArgAt<Action<CloudFetcherError?>>(2)(error);
                return Task.CompletedTask;
            });

            await m_manager.Upload(CollectionWith(Guid.NewGuid(), ("a", true)), new CancellationTokenSource());

            await m_syncFetcher.DidNotReceiveWithAnyArgs().BlobUpload(default!, default!, default!, default);
            await m_syncFetcher.DidNotReceiveWithAnyArgs().AlbumSubmit(default!, default!, default!, default);
            m_presenter.Received(1).DisplayErrorDialog(error);
            m_activity.Received(1).Stop();
        }

        /// <summary>
        /// Every step before the submit succeeds. The error that AlbumSubmit passes to its error
        /// callback must reach the presenter exactly once.
        /// </summary>
        [Fact]
        public async Task Upload_ShowsTheErrorWhenTheAlbumCannotBeSubmitted()
        {
            var error = new CloudFetcherError(ErrorCode.Unknown) { ErrorRefID = "ref" };
            AnswerBlobStates();
            m_syncFetcher.AlbumSubmit(default!, default!, default!, default).ReturnsForAnyArgs(c =>
            {
                c.ArgAt<Action<CloudFetcherError?>>(2)(error);
                return Task.CompletedTask;
            });

            await m_manager.Upload(CollectionWith(Guid.NewGuid(), ("a", true)), new CancellationTokenSource());

            m_presenter.Received(1).DisplayErrorDialog(error);
        }
    }
}
