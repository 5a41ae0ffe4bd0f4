/*
 * Tests for live sharing: turning a variant into image bytes and a fitted size, and resuming a
 * document's cloud live sessions once the license is validated. The fields hold substitutes and
 * lists that record calls. xUnit builds a new class instance for each test, so every test starts
 * with empty lists. AnswerRender scripts the byte renderer. ResumeAfterLicenseValidated scripts
 * the paged session listing, captures the LicenseValidated handler that the manager subscribes in
 * its constructor, and calls it. Because of that, the whole resume runs before the helper returns,
 * and the asserts can read the lists straight away.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using CaptureOne.Cloud;
using GARTARO.C1.Cloud.Fetcher;
using GARTARO.C1.Core;
using GARTARO.C1.Core.DestinationProcessing;
using GARTARO.C1.Core.License.Interfaces;
using GARTARO.C1.Core.ModelEntities;
using GARTARO.C1.Framework.Messaging;
using GARTARO.C1.PlacementEngine.EngineTasks;
using GARTARO.C1.ViewModels.Components.BriviVelLive;
using NSubstitute;
using Xunit;

namespace GARTARO.C1.ViewModels.Tests
{
    public class LiveSharingTests
    {
        private readonly IVariant m_variant = Substitute.For<IVariant>();
        private readonly IConvertVariantToBytesProcessor m_processor = Substitute.For<IConvertVariantToBytesProcessor>();
        private readonly IVariantProcessHelper m_variantHelper = Substitute.For<IVariantProcessHelper>();

        /// <summary>
        /// The renderer writes the bytes in chunks of 500, as an encoder does, and reports the result.
        /// </summary>
        private byte[] AnswerRender(IDestinationProcessingSettings? argRecipe, int argLength, bool argResult = true)
        {
            // The byte values run from 1 to 251 and then repeat, so a missing or shifted chunk
            // changes the array the tests compare.
            var bytes = Enumerable.Range(0, argLength).Select(i => (byte)(i % 251 + 1)).ToArray();
            // The answer only matches an 800 by 800 request with the given recipe. Any other call
            // gets the substitute's default result of false.
            m_processor.GetImageStream(m_variant, 800, 800, Arg.Any<MemoryStream>(), argRecipe).Returns(c =>
            {
                var stream = c.ArgAt<MemoryStream>(3);
                // For example, 1500 bytes arrive as three full chunks, and 999 bytes arrive as 500
                // followed by 499.
                for (var offset = 0; offset < bytes.Length; offset += 500)
                {
                    stream.Write(bytes, offset, Math.Min(500, bytes.Length - offset));
                }
                return argResult;
            });
            return bytes;
        }

        [Fact]
        public void VariantConverter_RendersThroughTheRecipeAndFitsTheSizeInside()
        {
            var recipe = Substitute.For<IDestinationProcessingSettings>();
            m_variant.ImageDimensions.Returns(new Size(4000, 3000));
            m_variantHelper.CreateProxyForVariantIfNeeded(m_variant).Returns(true);
            var rendered = AnswerRender(recipe, 1500);

            // A 4000 by 3000 image fitted inside 800 by 800 is scaled by 0.2 to give 800 by 600.
            // The returned data must be exactly the rendered bytes.
            var (data, size) = new BriviVelLiveVariantConverter(m_processor, m_variantHelper).ToData(m_variant, 800, 800, recipe);

            Assert.Equal(new Size(800, 600), size);
            Assert.Equal(rendered, data.ToByteArray());
        }

        [Theory]
        [InlineData(false, true, 1500)]
        [InlineData(true, false, 1500)]
        [InlineData(true, true, 999)]
        public void VariantConverter_FailsWithoutProxyOrRender(bool argProxyReady, bool argRendered, int argLength)
        {
            m_variant.ImageDimensions.Returns(new Size(4000, 3000));
            m_variantHelper.CreateProxyForVariantIfNeeded(m_variant).Returns(argProxyReady);
            // The render is scripted for a null recipe, matching the ToData call below, which
            // passes none.
            AnswerRender(null, argLength, argRendered);

            Assert.ThrowsAny<Exception>(() => new BriviVelLiveVariantConverter(m_processor, m_variantHelper).ToData(m_variant, 800, 800));
        }

        private readonly IBriviVelDocument m_document = Substitute.For<IBriviVelDocument>();
        private readonly ILiveFetcher m_liveFetcher = Substitute.For<ILiveFetcher>();
        private readonly IBriviVelLiveAppSettingsBridge m_settings = Substitute.For<IBriviVelLiveAppSettingsBridge>();
        private readonly IBackgroundLicenseValidator m_licenseValidator = Substitute.For<IBackgroundLicenseValidator>();
        private readonly IMessageBus m_messageBus = Substitute.For<IMessageBus>();
        /// <summary>
        /// These lists record, in order, the page tokens asked for, the session ids resumed, and
        /// the quotas reported.
        /// </summary>
        private readonly List<string> m_askedTokens = new();
        private readonly List<string> m_resumed = new();
        private readonly List<CurrentQuota> m_quotas = new();

        private static T Collection<T>(string argCloudId, string argName, params ICollection[] argChildren) where T : class, ICollection
        {
            var collection = Substitute.For<T>();
            collection.CloudId.Returns(argCloudId);
            collection.Name.Returns(argName);
            collection.Collections.Returns(argChildren);
            return collection;
        }

        private static CloudSessionListResponse SessionPage(string argNextPageToken, params (string Uuid, string CollectionUuid, string Name)[] argSessions)
        {
            // Every page carries its next token and an empty quota. An empty next token marks the
            // last page.
            var page = new CloudSessionListResponse { NextPageToken = argNextPageToken, CurrentQuota = new CurrentQuota() };
            page.CloudSessions.AddRange(argSessions.Select(s => new CloudSession { Uuid = s.Uuid, CollectionUuid = s.CollectionUuid, DisplayName = s.Name }));
            return page;
        }

        /// <summary>
        /// Builds the manager as the program does, answers the session list from the pages (a null page
        /// is a listing error, or a null response where argNullIsError is false), and delivers
        /// LicenseValidated to the handler that subscribed on the bus.
        /// </summary>
        private BriviVelLiveAutoResumeManager ResumeAfterLicenseValidated(Dictionary<string, CloudSessionListResponse?> argPages, bool argNullIsError = true)
        {
            var guid = Guid.NewGuid();
            m_document.UUID.Returns(guid);
            var collections = new ICollection[]
            {
                Collection<IFolderCollection>("folder", "Folder", Collection<IAlbumCollection>("c1", "Album 1")),
                Collection<IAlbumCollection>("c2", "Album 2"),
            };
            m_document.Collections.Returns(collections);
            m_liveFetcher.List(default!, default!, default!, default).ReturnsForAnyArgs(c =>
            {
                var request = c.ArgAt<CloudSessionListRequest>(0);
                // Each listing must be for this document, identified by its UUID string.
                Assert.Equal(guid.ToString(), request.ResourceUuid);
                m_askedTokens.Add(request.NextPageToken);
                // This guard makes the test fail instead of looping when the same page keeps being
                // asked for.
                Assert.True(m_askedTokens.Count < 10, "the same page is asked for again and again");
                var page = argPages[request.NextPageToken];
                // A null page either reports an Unknown error through the error callback (third
                // argument) or passes a null response to the success callback (second argument).
                if (page == null && argNullIsError)
                {
                    c.ArgAt<Action<CloudFetcherError>>(2)(CloudFetcherError.Unknown);
                }
                else
                {
                    c.ArgAt<Action<CloudSessionListResponse>>(1)(page);
                }
                return Task.CompletedTask;
            });
            IHandleMessage<LicenseValidated>? handler = null;
            // The manager subscribes its LicenseValidated handler in the constructor, and the
            // handler is captured here so the test can deliver the message itself.
            m_messageBus.When(b => b.Subscribe(Arg.Any<IHandleMessage<LicenseValidated>>())).Do(c => handler = c.Arg<IHandleMessage<LicenseValidated>>());

            var manager = new BriviVelLiveAutoResumeManager(m_document, m_liveFetcher, m_settings, Substitute.For<ICapabilities>(), () => m_licenseValidator, m_messageBus);
            // Resuming is replaced so that it records the session id and reports success right
            // away.
            manager.ResumeSession = (argSession, argOnSuccess, argOnError) =>
            {
                m_resumed.Add(argSession.Uuid);
                argOnSuccess();
            };
            manager.GetAvailableFeatures = m_quotas.Add;
            handler!.Handle(new LicenseValidated());
            return manager;
        }

        [Fact]
        public void AutoResume_ResumesTheDocumentsSessionsOfAllPagesOnceTheLicenseIsValidated()
        {
            // Auto resume is enabled and the license is validated, so the listing should run once
            // the message arrives.
            m_settings.BriviVelLiveAutoResumeEnabled.Returns(true);
            m_licenseValidator.LicenseValidated.Returns(true);

            using var manager = ResumeAfterLicenseValidated(new Dictionary<string, CloudSessionListResponse?>
            {
                [""] = SessionPage("page2", ("s1", "c1", "Album 1"), ("s2", "renamed", "Album 2")),
                ["page2"] = SessionPage("", ("s3", "folder", "Folder"), ("s4", "gone", "Gone")),
            });

            // Both pages are asked for, and the empty token on the second page ends the paging.
            Assert.Equal(new[] { "", "page2" }, m_askedTokens);
            // s1 matches Album 1 by cloud id. s2 is resumed although "renamed" matches no cloud id
            // and only its display name matches Album 2. s3 points at a folder and s4 matches
            // nothing, so neither is resumed.
            Assert.Equal(new[] { "s1", "s2" }, m_resumed);
            // One quota is reported for each page that is listed.
            Assert.Equal(2, m_quotas.Count);
            Assert.False(manager.AutoResumeProcessHasErrors);
        }

        [Theory]
        [InlineData(false, true)]
        [InlineData(true, false)]
        public void AutoResume_StaysIdleUnlessEnabledAndTheLicenseIsValidated(bool argEnabled, bool argLicenseValidated)
        {
            m_settings.BriviVelLiveAutoResumeEnabled.Returns(argEnabled);
            m_licenseValidator.LicenseValidated.Returns(argLicenseValidated);

            // In either case, the manager does not list anything, even though a matching session
            // exists.
            using var manager = ResumeAfterLicenseValidated(new Dictionary<string, CloudSessionListResponse?> { [""] = SessionPage("", ("s1", "c1", "Album 1")) });

            Assert.Empty(m_askedTokens);
            Assert.Empty(m_resumed);
        }

        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void AutoResume_ListingErrorOrNullPageStopsPagingAndResumesNothing(bool argNullIsError)
        {
            m_settings.BriviVelLiveAutoResumeEnabled.Returns(true);
            m_licenseValidator.LicenseValidated.Returns(true);

            using var manager = ResumeAfterLicenseValidated(new Dictionary<string, CloudSessionListResponse?>
            {
                [""] = SessionPage("page2", ("s1", "c1", "Album 1")),
                ["page2"] = null,
                ["page3"] = SessionPage(""),
            }, argNullIsError);

            // Paging stops at the failed second page. The matching session from the first page is
            // not resumed either, so nothing is resumed until every page has been listed.
            Assert.Equal(new[] { "", "page2" }, m_askedTokens);
            Assert.Empty(m_resumed);
        }
    }
}
