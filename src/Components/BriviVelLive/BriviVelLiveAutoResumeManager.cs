/*
 * Resumes the document's live cloud sessions automatically once a license-validated message
 * arrives and auto-resume is enabled in settings. A run lists the document's sessions page by page
 * through the live fetcher and matches each session to a collection of the document. It passes
 * each match to the ResumeSession delegate together with success and error callbacks. A shared
 * counter tracks callbacks that have not yet arrived, and whichever callback arrives last decides
 * whether the run ends or a one-shot 60-second timer starts another cycle, up to five cycles. A
 * non-zero cycle count marks a run in progress and blocks new runs until it is reset.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Timers;
using BriviVel.Cloud;
using CaptureOne.Cloud;
using Microsoft.IdentityModel.Tokens;
using GARTARO.C1.Cloud;
using GARTARO.C1.Cloud.BriviVelLive;
using GARTARO.C1.Cloud.Fetcher;
using GARTARO.C1.Core.License.Interfaces;
using GARTARO.C1.Core.Messaging.ModelMessages;
using GARTARO.C1.Core.ModelEntities;
using GARTARO.C1.Framework;
using GARTARO.C1.Framework.Messaging;

namespace GARTARO.C1.ViewModels.Components.BriviVelLive
{
    public class BriviVelLiveAutoResumeManager : IBriviVelLiveAutoResumeManager, IDisposable,
        IHandleMessage<LicenseValidated>, IIdentifiable
    {
        public Guid Id { get; } = Guid.NewGuid();
        private readonly ILiveFetcher m_liveFetcher;
        private readonly IBriviVelDocument m_document;
        private readonly ICapabilities m_capabilities;
        /// <summary>
        /// Incremented before each ResumeSession call and decremented with Interlocked in the
        /// callbacks, so only the last callback to arrive sees zero.
        /// </summary>
        private int m_remainingSessionsToResume;
        /// <summary>
        /// Set by a failed listing or a failed resume in the current cycle; cleared at the start of
        /// every cycle.
        /// </summary>
        private bool m_hasError;
        /// <summary>
        /// Cycles in the current run; non-zero blocks ResumeAllSessionsForDocument, and reaching 5
        /// stops retrying. Reset to 0 when a run ends.
        /// </summary>
        private int m_numberOfResumeCycles;
        private System.Timers.Timer m_retryTimer;
        /// <summary>
        /// Candidate collections for matching sessions; rebuilt at the start of every cycle.
        /// </summary>
        private readonly List<ICollection> m_allDocumentCollections = new List<ICollection>();
        private readonly CancellationTokenSource m_fetcherTaskCancelation = new CancellationTokenSource();
        private readonly Func<IBackgroundLicenseValidator> m_licenseValidatorGetter;
        private readonly IMessageBus m_messageBus;
        private IBriviVelLiveAppSettingsBridge m_briviVelLiveAppSettings;
        /// <summary>
        /// Supplied by the owner with a session plus success and error callbacks; the manager
        /// counts the session as finished when either callback runs.
        /// </summary>
        public Action<CloudSession, Action, Action> ResumeSession { get; set; }
        /// <summary>
        /// Receives the quota reported by every listed page, not only the last one.
        /// </summary>
        public Action<CurrentQuota> GetAvailableFeatures { get; set; }
        /// <summary>
        /// True only when a run ended after five cycles with the error flag still set.
        /// </summary>
        public bool AutoResumeProcessHasErrors { get; set; }

        public BriviVelLiveAutoResumeManager(
            IBriviVelDocument argDocument,
            ILiveFetcher argLiveFetcher,
            IBriviVelLiveAppSettingsBridge argBriviVelLiveAppSettings,
            ICapabilities argCapabilities,
            Func<IBackgroundLicenseValidator> argLicenseValidatorGetter,
            IMessageBus argMessageBus)
        {
            m_document = argDocument;
            m_liveFetcher = argLiveFetcher;
            m_briviVelLiveAppSettings = argBriviVelLiveAppSettings;
            m_capabilities = argCapabilities;
            m_licenseValidatorGetter = argLicenseValidatorGetter;
            m_messageBus = argMessageBus;
            // Makes Handle receive LicenseValidated messages until Dispose unsubscribes.
            m_messageBus.Subscribe<LicenseValidated>(this);
        }

        public void ResumeAllSessionsForDocument()
        {
            var licenseValidator = m_licenseValidatorGetter();
            // A run already in progress or a missing or unvalidated license makes the call a
            // no-op.
            if (m_numberOfResumeCycles > 0 || licenseValidator == null || !licenseValidator.LicenseValidated)
            {
                return;
            }
            StartAutoResumeCycle();
        }

        private void StartAutoResumeCycle()
        {
            // The count is raised before any listing starts, so re-entrant calls hit the gate in
            // ResumeAllSessionsForDocument.
            m_numberOfResumeCycles++;
            m_hasError = false;
            AutoResumeProcessHasErrors = false;
            PopulateAllCollectionsOfDocument();
            void OnSuccess()
            {
                // With three sessions the counter starts at 3, and decrements give 2 and then 1,
                // both returning; only the third reaches 0 and finishes the cycle.
                if (Interlocked.Decrement(ref m_remainingSessionsToResume) > 0)
                {
                    return;
                }

                if (m_hasError)
                {
                    CompleteResumeCycle();
                    return;
                }

                m_numberOfResumeCycles = 0;
                StopRetryTimer();
            }
            void OnError()
            {
                // A zero count means the run was already reset, so this error starts a fresh run
                // through the gate instead of counting down.
                if (m_numberOfResumeCycles == 0)
                {
                    ResumeAllSessionsForDocument();
                    return;
                }
                m_hasError = true;
                if (Interlocked.Decrement(ref m_remainingSessionsToResume) > 0)
                {
                    return;
                }

                CompleteResumeCycle();
            }
            // Runs only after every page has been listed without error.
            Action<List<CloudSession>> resumeAllSessions = cloudSessions =>
            {
                bool sessionsWereResumed = false;
                foreach (var cloudSession in cloudSessions)
                {
                    // An autoresume is started when then a new collection has changes to be synced.
                    // We only know the collectionUUID of that collection, therefore it won't be nullable.
                    var collection = m_allDocumentCollections.FirstOrDefault(collection => collection?.CloudId == cloudSession.CollectionUuid) ??
                                     m_allDocumentCollections.FirstOrDefault(collection => collection?.Name == cloudSession.DisplayName);
                    if (collection != null)
                    {
                        Interlocked.Increment(ref m_remainingSessionsToResume);
                        sessionsWereResumed = true;
                        ResumeSession?.Invoke(cloudSession, OnSuccess, OnError);
                    }
                }
                // With no match no callback will ever arrive, so the run has to end here.
                if (!sessionsWereResumed)
                {
                    m_numberOfResumeCycles = 0;
                    StopRetryTimer();
                }
            };

            // The task is discarded; listing failures are reported through OnListError, and the
            // run continues through the callbacks.
            _ = GetLiveSessionsForDocument(string.Empty, resumeAllSessions);
        }

        private void CompleteResumeCycle()
        {
            // Cycles 1 to 4 schedule a retry; when the fifth fails, the run ends and the error
            // flag is published.
            if (m_numberOfResumeCycles < 5)
            {
                StartRetryTimer();
                return;
            }
            m_numberOfResumeCycles = 0;
            AutoResumeProcessHasErrors = m_hasError;
            StopRetryTimer();
        }

        private async Task GetLiveSessionsForDocument(string nextPageToken, Action<List<CloudSession>> argResumeAllSessions)
        {
            var sessionsList = new List<CloudSession>();
            void OnListSuccess(CloudSessionListResponse response)
            {
                // The captured token is updated by the callback, which drives the do-while loop. A
                // null response is a listing error, so the same page is not requested again.
                if (response == null)
                {
                    OnListError(CloudFetcherError.Unknown);
                    return;
                }
                // Writing the captured token is what moves the loop in GetLiveSessionsForDocument
                // on to the next page.
                nextPageToken = response.NextPageToken;
                sessionsList.AddRange(response.CloudSessions);
                GetAvailableFeatures?.Invoke(response.CurrentQuota);
            }

            void OnListError(CloudFetcherError argCloudFetcherError)
            {
                m_hasError = true;
                // Clearing the token ends the paging loop.
                nextPageToken = string.Empty;
                Log.LogLine(
                    Log.TraceLevel.Error, Log.TraceTag.General, 
                    $"BriviVel Live: Failed to list all COL sessions during autoresume, reason: {argCloudFetcherError.ErrorCode}, reference: {argCloudFetcherError.ErrorRefID}.");
            }

            // One request is reused for all pages; only its page token changes between calls.
            var request = new CloudSessionListRequest
            {
                ResourceUuid = m_document.UUID.ToString()
            };
            do
            {
                request.NextPageToken = nextPageToken;
                await m_liveFetcher.List(request, OnListSuccess, OnListError, m_fetcherTaskCancelation.Token);
                // The first listing error abandons the collected pages and hands the cycle to
                // CompleteResumeCycle for a retry.
                if (m_hasError)
                {
                    CompleteResumeCycle();
                    return;
                }
            } while (!string.IsNullOrEmpty(nextPageToken) && !m_hasError);

            argResumeAllSessions(sessionsList);
        }

        private void PopulateAllCollectionsOfDocument()
        {
            // Cleared because every cycle calls this method.
            m_allDocumentCollections.Clear();
            var allRootLevelCollections = m_document.Collections;
            // Populate all collections for a session document
            if (m_document is ISessionDocument session)
            {
                PopulateAllCollectionsOfSession(session);
            }
            foreach (var collection in allRootLevelCollections)
            {
                PopulateAllChildrenCollectionsFromParentCollection(collection);
            }
        }

        private void PopulateAllChildrenCollectionsFromParentCollection(ICollection argCurrentCollection)
        {
            // Only leaf album collections are collected; a collection with children contributes
            // just its descendants, and a leaf that is not an album adds nothing.
            if (!argCurrentCollection.Collections.IsNullOrEmpty())
            {
                argCurrentCollection.Collections?.ToList().ForEach(child =>
                {
                    PopulateAllChildrenCollectionsFromParentCollection(child);
                });
            }
            else if (argCurrentCollection is IAlbumCollection)
            {
                m_allDocumentCollections.Add(argCurrentCollection);
            }
        }

        private void PopulateAllCollectionsOfSession(ISessionDocument argSession)
        {
            // Make sure when the license is valid the Capture folder is added.
            var allRootLevelCollections = m_document.Collections;
            // The capture folder is a candidate only while it is online and the license grants
            // capture synchronisation.
            if (argSession.CaptureFolderCollection != null &&
                argSession.CaptureFolderCollection.IsOnline &&
                m_capabilities.HasFeature(Feature.ResumeCaptureSynchronisation))
            {
                m_allDocumentCollections.Add(argSession.CaptureFolderCollection);
            }
            if (argSession.SelectsFolderCollection != null)
            {
                m_allDocumentCollections.Add(argSession.SelectsFolderCollection);
            }
            if (argSession.OutputFolderCollection != null)
            {
                m_allDocumentCollections.Add(argSession.OutputFolderCollection);
            }

            foreach (var collection in allRootLevelCollections)
            {
                // Root-level folders and albums are added directly, without the leaf walk.
                if (collection is IFolderCollection or IAlbumCollection)
                {
                    m_allDocumentCollections.Add(collection);
                }
            }
        }

        private void StartRetryTimer()
        {
            // Disposes any earlier timer, so at most one retry is pending.
            StopRetryTimer();
            // Start timer at 60seconds. It doesn't make sense to try to resync faster because 
            // most errors will be network related
            m_retryTimer = new(60 * 1000);
            m_retryTimer.Elapsed += OnTimedEvent_RetryFailedOperations;
            // The timer fires once; the next retry comes only from another failing cycle.
            m_retryTimer.AutoReset = false;
            m_retryTimer.Enabled = true;
        }

        private void OnTimedEvent_RetryFailedOperations(object sender, ElapsedEventArgs e)
        {
            // System.Timers.Timer raises Elapsed on a thread-pool thread, so the new cycle starts
            // off the caller's thread.
            StopRetryTimer();
            StartAutoResumeCycle();
        }

        private void StopRetryTimer()
        {
            if (m_retryTimer == null)
            {
                return;
            }
            m_retryTimer.Elapsed -= OnTimedEvent_RetryFailedOperations;
            m_retryTimer.Stop();
            m_retryTimer.Dispose();
        }

        public void Handle(LicenseValidated argMessage)
        {
            // The setting is read on every message, so turning it off stops later runs without
            // resubscribing.
            if (!m_briviVelLiveAppSettings.BriviVelLiveAutoResumeEnabled)
            {
                return;
            }
            ResumeAllSessionsForDocument();
        }

        public void Dispose()
        {
            m_messageBus.Unsubscribe<LicenseValidated>(this);
            // Cancels a page request that is still in flight, before the token source is disposed.
            m_fetcherTaskCancelation.Cancel();
            m_fetcherTaskCancelation.Dispose();
            StopRetryTimer();
            m_retryTimer = null;
        }
    }
}
