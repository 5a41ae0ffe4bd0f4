/*
 * Coordinates Live sharing for one open document. It creates, resumes and stops cloud sessions for
 * folder and album collections, and creates and stops projects that group such sessions. Every
 * network call goes through ILiveFetcher or a per-session IBriviVelLiveSessionManager and reports
 * back through success and error callbacks. Those callbacks update the shared session, project and
 * child-session lists, the session-manager dictionary keyed by session UUID, and the
 * per-collection and per-project status entries, then raise change events. A timer refreshes the
 * toolbar error icon. The constructor may auto-resume the document's sessions once its collections
 * are loaded, and Dispose tears all of this down.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Windows.Media;
using CaptureOne.Cloud;
using Google.Protobuf.Collections;
using GARTARO.C1.Cloud.CaptureOneLive;
using GARTARO.C1.Cloud.Fetcher;
using GARTARO.C1.Core;
using GARTARO.C1.Core.DestinationProcessing;
using GARTARO.C1.Core.Interfaces;
using GARTARO.C1.Core.ModelEntities;
using GARTARO.C1.Core.ModelEntities.Internals.Collections;
using GARTARO.C1.ModelEntities.Path;
using GARTARO.C1.Framework.Drawing;
using GARTARO.C1.Framework.Extensions;
using static GARTARO.C1.Framework.Log;
using GARTARO.C1.IdentityManagement;
using GARTARO.C1.Localization;
using GARTARO.C1.ViewModels.Components.BriviVelLive;

namespace GARTARO.C1.ViewModels.Components.CaptureOneLive
{
    public class CaptureOneLivePopupManager : IBriviVelLivePopupManager, IDisposable
    {
        /// <summary>
        /// Toolbar item id. AddLiveToolInToolbarIfNeeded looks for it and may insert it, and the
        /// status timer looks for it again before updating the tool's status icon.
        /// </summary>
        private const string c_toolbarLiveItemId = "toolStripButtonCaptureOneLive";

        /// <summary>
        /// Position passed to InsertToolInToolbar when the user agrees, in the add-to-toolbar
        /// dialog, to add the Live tool.
        /// </summary>
        private const int c_toolbarLiveDefaultPosition = 4;

        /// <summary>
        /// Used directly for list, project, bulk-create, status and thumbnail calls. Creating,
        /// resuming and deleting single sessions goes through session managers instead. Dispose
        /// disposes the fetcher.
        /// </summary>
        private ILiveFetcher m_liveFetcher;

        /// <summary>
        /// Top-level sessions shown in the popup. Sessions created here are inserted at index 0,
        /// while listed pages are appended after de-duplication by Uuid. The status timer reads
        /// this list from a pool thread, which is why a synchronized collection is used.
        /// </summary>
        private SynchronizedCollection<CloudSession> m_liveSessionsList;

        /// <summary>
        /// Projects shown in the popup. A project created here is inserted at index 0, and listed
        /// pages are appended after de-duplication by Uuid.
        /// </summary>
        private SynchronizedCollection<CloudProject> m_liveProjectsList;

        /// <summary>
        /// Child sessions of the project whose UUID is in SelectedProject. The list is filled by
        /// GetChildSessionsList and emptied by ResetChildSessionsList and ResetManager.
        /// </summary>
        private SynchronizedCollection<CloudSession> m_childSessionsList;

        public IBriviVelLiveUserAnalytics BriviVelLiveUserAnalytics { get; set; }

        /// <summary>
        /// Creates a new album. CreateNewAlbum casts the document to ICollectionsCollection before
        /// passing it in.
        /// </summary>
        private readonly Func<ICollectionsCollection, IAlbumCollection> m_newAlbumAction;

        /// <summary>
        /// Builds a session manager from a collection, an optional recipe and the subscriber id.
        /// StopInactiveLiveSession calls it with a null collection and a null recipe to get a
        /// manager used only for deletion.
        /// </summary>
        private readonly Func<ICollection, IDestinationProcessingSettings, string, IBriviVelLiveSessionManager> m_captureOneLiveSessionManagerFactory;

        private readonly IBriviVelLiveMessagePresenter m_messagePresenter;

        private readonly IBriviVelLiveAccessManagementPresenter m_captureOneLiveAccessManagementPresenter;

        /// <summary>
        /// One lowercase GUID per manager instance. It is handed to every session manager created
        /// here, so all of them share the same subscriber id.
        /// </summary>
        private readonly string m_subscribersUuid = Guid.NewGuid().ToString().ToLower();

        /// <summary>
        /// Paging token for the top-level session list. An empty value requests the first page. It
        /// is replaced by each response's NextPageToken and reset to empty on a list error or by
        /// ResetManager.
        /// </summary>
        private string m_sessionListNextToken = string.Empty;

        private string m_projectListNextToken = string.Empty;

        private string m_childListNextToken = string.Empty;

        /// <summary>
        /// Every list and thumbnail task started here is appended to this list.
        /// CancelPendingRequests removes only the tasks that have already completed.
        /// </summary>
        private List<System.Threading.Tasks.Task> m_taskList = new List<System.Threading.Tasks.Task>();

        /// <summary>
        /// Value exposed through DefaultSessionDuration. No code in this class reads it for its own
        /// use.
        /// </summary>
        private const uint C_DEFAULTSESSIONDURATION = 30U;

        /// <summary>
        /// Upgrade link taken from the most recent quota in a create or list response. It stays
        /// empty when the quota carries none, and in that case NavigateToUpgrade substitutes a
        /// fixed address.
        /// </summary>
        private string m_upgradeURL = string.Empty;

        /// <summary>
        /// Called on each use to get the document's toolbar provider, so no provider is cached. The
        /// timer tick checks the result for null before using it.
        /// </summary>
        private Func<ICaptureOneDocument, IToolbarActionsProvider> m_toolbarActionsProviderGetter;

        private IBriviVelLiveAutoResumeManager m_autoResumeManager;

        private System.Timers.Timer m_statusTimer;

        /// <summary>
        /// Backing field for SelectedProcessRecipe. Read it through the property, which drops a
        /// recipe that no longer exists among the destinations.
        /// </summary>
        private IDestinationProcessingSettings m_selectedProcessRecipe;

        private IBriviVelLiveAppSettingsBridge m_captureOneLiveAppSettings;

        /// <summary>
        /// Token source for list requests. A list call with its clear flag replaces it with a fresh
        /// source, and CancelPendingRequests cancels it. A replaced source is never cancelled.
        /// </summary>
        private System.Threading.CancellationTokenSource m_fetcherTaskCancelation;

        /// <summary>
        /// Token source for thumbnail loops. It is replaced inside the session and project list
        /// success callbacks when their clear flag is set, and cancelled by CancelPendingRequests.
        /// </summary>
        private System.Threading.CancellationTokenSource m_fetcherThumbnailTaskCancelation;

        /// <summary>
        /// Provides the export recipes that are searched by name when selecting, restoring or
        /// resuming a recipe.
        /// </summary>
        private IDestinationProcessingSettingsProvider m_destinationProvider;

        public uint DefaultSessionDuration
        {
            get
            {
                return C_DEFAULTSESSIONDURATION;
            }
        }

        public Func<ICollection, IDestinationProcessingSettings, string, IBriviVelLiveSessionManager> SessionManagerFactory
        {
            get
            {
                return m_captureOneLiveSessionManagerFactory;
            }
        }

        /// <summary>
        /// Maps a session UUID to its manager. An entry means this document runs or is resuming
        /// that session: GetLiveSessionItemState reads it, and ResumeLiveSession returns early when
        /// a key is present. After failures, entries whose manager has a null LiveSession are
        /// pruned.
        /// </summary>
        private IDictionary<string, IBriviVelLiveSessionManager> m_sessionManagersDictionary { get; } = new ConcurrentDictionary<string, IBriviVelLiveSessionManager>();

        public ICaptureOneDocument Document
        {
            get; 
        }

        public IBriviVelLiveMessagePresenter MessagePresenter
        {
            get
            {
                return m_messagePresenter;
            }
        }

        public IEnumerable<CloudSession> LiveSessionsList
        {
            get
            {
                return m_liveSessionsList;
            }
        }

        public IEnumerable<CloudProject> LiveProjectsList
        {
            get
            {
                return m_liveProjectsList;
            }
        }

        public IEnumerable<CloudSession> LiveChildSessionsList
        {
            get
            {
                return m_childSessionsList;
            }
        }

        /// <summary>
        /// Status entry per collection CloudId. Any Update or Initialize method creates one on
        /// first use. It caches the session UUID, parent UUID, resource UUID and recipe name, along
        /// with a loading flag and the sharing status shown for the collection.
        /// </summary>
        private IDictionary<string, IBriviVelLiveCollection> m_cloudCollectionsDictionary { get; } = new ConcurrentDictionary<string, IBriviVelLiveCollection>();

        /// <summary>
        /// Status entry per project type, created on first use. This allows at most one project
        /// entry per type, for example one Album project and one Folder project.
        /// </summary>
        private IDictionary<ProjectType, IBriviVelLiveCollection> m_cloudProjectCollectionsDictionary { get; } = new ConcurrentDictionary<ProjectType, IBriviVelLiveCollection>();

        public event System.EventHandler LiveSessionsListChanged;

        public event System.EventHandler<LiveThumbnailFetchedEventArgs> LiveSessionsListThumbnailFetched;

        public event System.EventHandler<LiveThumbnailFetchedEventArgs> LiveProjectsListThumbnailFetched;

        public event System.EventHandler LiveProjectsListChanged;

        public event System.EventHandler LiveChildSessionsListChanged;

        /// <summary>
        /// Set only by GetAvailableFeatures. When it is false, every OpenAccessManagement overload
        /// does nothing.
        /// </summary>
        public bool IsManageAccessEnabled
        {
            get;
            private set;
        }

        /// <summary>
        /// Always copied from IsManageAccessEnabled in GetAvailableFeatures. When it is false,
        /// InitSessionCreate clears the selected recipe before a session is created.
        /// </summary>
        public bool IsWatermarkEnabled
        {
            get;
            private set;
        }

        /// <summary>
        /// Recomputed on each timer tick, and only while auto-resume is enabled. It drives the
        /// toolbar status icon.
        /// </summary>
        public bool ShouldDisplayError
        {
            get;
            private set;
        }

        /// <summary>
        /// UUID of the project whose children fill the child-session list. A newly created child
        /// session is added to that list only when its ParentUuid equals this value.
        /// </summary>
        public string SelectedProject { get; set; }

        /// <summary>
        /// Session UUID to thumbnail. A null value means either that the slot was reserved when the
        /// session was created or that the fetch failed.
        /// </summary>
        public IDictionary<string, ImageSource> LiveSessionsThumbnailsDictionary { get; set; }

        public IDictionary<string, ImageSource> LiveProjectsThumbnailsDictionary { get; set; }

        public string SessionListNextToken
        {
            get { return m_sessionListNextToken; }
        }

        public string ProjectListNextToken
        {
            get { return m_projectListNextToken; }
        }

        public string ChildSessionListNextToken
        {
            get { return m_childListNextToken; }
        }

        /// <summary>
        /// The getter checks the stored recipe against the current destinations on every read. If
        /// no destination has the same name, it clears both the field and the persisted recipe
        /// name. Callers can therefore receive null even right after setting a value that was later
        /// removed.
        /// </summary>
        public IDestinationProcessingSettings SelectedProcessRecipe
        {
            get
            {
                if (FindRecipeAttachedToSession(m_selectedProcessRecipe?.Name) == null)
                {
                    m_selectedProcessRecipe = null;
                    m_captureOneLiveAppSettings.BriviVelLiveRecipeName = string.Empty;
                }
                return m_selectedProcessRecipe;
            }
            set
            {
                // Writing the same reference again does not touch the settings. Setting null
                // persists an empty recipe name.
                if (m_selectedProcessRecipe != value)
                {
                    m_selectedProcessRecipe = value;
                    m_captureOneLiveAppSettings.BriviVelLiveRecipeName = m_selectedProcessRecipe != null ? m_selectedProcessRecipe.Name : string.Empty;
                }
            }
        }

        /// <summary>
        /// Returns the first destination whose Name equals the argument exactly, or null. A null
        /// argument matches only a destination whose Name is null.
        /// </summary>
        private IDestinationProcessingSettings FindRecipeAttachedToSession(string argRecipeName)
        {
            return m_destinationProvider.Destinations.FirstOrDefault((IDestinationProcessingSettings recipe) => recipe.Name == argRecipeName);
        }

        private IBriviVelLiveDispatcher m_captureOneLiveDispatcher;

        /// <summary>
        /// The settings bridge and the destination provider must be assigned before
        /// SelectedProcessRecipe is set below, because its getter and setter read the provider and
        /// write the persisted name.
        /// </summary>
        public CaptureOneLivePopupManager(ICaptureOneDocument argDocument, IDestinationProcessingSettingsProvider argDestinationProvider, IBriviVelLiveAppSettingsBridge argCaptureOneLiveAppSettings, ILiveFetcher argLiveFetcher, Func<ICollection, IDestinationProcessingSettings, string, IBriviVelLiveSessionManager> argCaptureOneLiveSessionManagerFactory, Func<ICollectionsCollection, IAlbumCollection> argNewAlbumAction, Func<ICaptureOneDocument, IToolbarActionsProvider> argToolbarActionsProviderGetter, IBriviVelLiveMessagePresenter argMessagePresenter, IBriviVelLiveAccessManagementPresenter argCaptureOneLiveAccessManagementPresenter, IBriviVelLiveAutoResumeManager argAutoResumeManager, IBriviVelLiveDispatcher argCaptureOneLiveDispatcher, IBriviVelLiveUserAnalytics argCaptureOneLiveUserAnalytics)
        {
            m_liveSessionsList = new SynchronizedCollection<CloudSession>();
            m_liveProjectsList = new SynchronizedCollection<CloudProject>();
            m_childSessionsList = new SynchronizedCollection<CloudSession>();
            Document = argDocument;
            m_captureOneLiveSessionManagerFactory = argCaptureOneLiveSessionManagerFactory;
            m_liveFetcher = argLiveFetcher;
            m_newAlbumAction = argNewAlbumAction;
            m_messagePresenter = argMessagePresenter;
            LiveSessionsThumbnailsDictionary = new Dictionary<string, ImageSource>();
            LiveProjectsThumbnailsDictionary = new Dictionary<string, ImageSource>();
            m_fetcherTaskCancelation = new System.Threading.CancellationTokenSource();
            m_fetcherThumbnailTaskCancelation = new System.Threading.CancellationTokenSource();
            m_destinationProvider = argDestinationProvider;
            m_captureOneLiveAppSettings = argCaptureOneLiveAppSettings;
            m_toolbarActionsProviderGetter = argToolbarActionsProviderGetter;
            m_captureOneLiveDispatcher = argCaptureOneLiveDispatcher;
            IsManageAccessEnabled = false;
            IsWatermarkEnabled = false;
            SelectedProject = "";
            ShouldDisplayError = false;
            // Restores the recipe persisted by name, but only if its WatermarkType is not None.
            // Otherwise the selection stays null, and the setter then persists an empty name.
            SelectedProcessRecipe = m_destinationProvider.Destinations.FirstOrDefault((IDestinationProcessingSettings x) => x.Name == m_captureOneLiveAppSettings.BriviVelLiveRecipeName && x.WatermarkType != WatermarkType.None);
            m_captureOneLiveAccessManagementPresenter = argCaptureOneLiveAccessManagementPresenter;
            BriviVelLiveUserAnalytics = argCaptureOneLiveUserAnalytics;

            // Callback the auto-resume manager invokes per session. It resumes with the session's
            // own recipe name and tags analytics with an origin header of autoresume, so these
            // resumes are told apart from resumes the user starts.
            Action<CloudSession, Action, Action> onResumeSession = (CloudSession cloudSession, Action onSuccess, Action onError) =>
            {
                Dictionary<string, string> analyticsCustomHeader = new Dictionary<string, string>() { { "origin", "autoresume" } };
                ResumeLiveSession(cloudSession, cloudSession.ProcessRecipeName, onSuccess, onError, analyticsCustomHeader);
            };
            // Lets the auto-resume manager push a quota so the feature flags are updated the same
            // way list and create responses update them.
            Action<CurrentQuota> getAvailableFeatures = (CurrentQuota argQuota) =>
            {
                GetAvailableFeatures(argQuota);
            };
            // The status timer starts whether or not auto-resume is enabled. Each tick checks the
            // setting itself.
            StartStatusTimer();
            m_autoResumeManager = argAutoResumeManager;
            m_autoResumeManager.ResumeSession = onResumeSession;
            m_autoResumeManager.GetAvailableFeatures = getAvailableFeatures;
            // Auto-resume is skipped when the test service locator is initialized or the persisted
            // auto-resume setting is off. If the document's collections are not loaded yet,
            // resuming waits for CollectionsLoadedEvent.
            if (!Framework.TestFrameworkServiceLocator.TestFrameworkServiceLocator.IsInitialized && m_captureOneLiveAppSettings.BriviVelLiveAutoResumeEnabled)
            {
                if (Document.CollectionsLoaded)
                {
                    m_autoResumeManager.ResumeAllSessionsForDocument();
                }
                else
                {
                    Document.CollectionsLoadedEvent += OnCollectionsLoaded;
                }
            }
        }
        /// <summary>
        /// The handler detaches itself before resuming, so the auto-resume runs once even if the
        /// event is raised again.
        /// </summary>
        private void OnCollectionsLoaded(object sender, EventArgs e)
        {
            Document.CollectionsLoadedEvent -= OnCollectionsLoaded;
            m_autoResumeManager.ResumeAllSessionsForDocument();
        }

        public IAlbumCollection CreateNewAlbum()
        {
            return m_newAlbumAction((ICollectionsCollection)Document);
        }

        /// <summary>
        /// Shows the add-to-toolbar dialog only when the Live tool is missing and the warning
        /// setting is still on. The dialog's do-not-show answer is stored inverted into that
        /// setting, and the tool is inserted only if the user confirms.
        /// </summary>
        private void AddLiveToolInToolbarIfNeeded()
        {
            IToolbarActionsProvider toolbarActionsProvider = m_toolbarActionsProviderGetter(Document);
            bool isLive = toolbarActionsProvider.ToolExistsInToolbar(c_toolbarLiveItemId);
            if (isLive == false && m_captureOneLiveAppSettings.WarnWhenLiveNotPartOfToolbar)
            {
                var (addButtonToToolbar, doNotShowAgain) = m_messagePresenter.DisplayAddLiveToolToToolbarDialog();
                BriviVelLiveUserAnalytics?.TrackAddingLiveToToolbarDialogShown();
                m_captureOneLiveAppSettings.WarnWhenLiveNotPartOfToolbar = !doNotShowAgain;
                if (addButtonToToolbar)
                {
                    BriviVelLiveUserAnalytics?.TrackAddingLiveToToolbarConfirmed();
                    toolbarActionsProvider.InsertToolInToolbar(c_toolbarLiveItemId, c_toolbarLiveDefaultPosition);
                }
            }
        }

        /// <summary>
        /// Starts sharing one collection. The session manager is created up front but registered in
        /// the dictionary only on success. Callbacks from the manager finish the work: on success
        /// the session is added to the top-level list or the child list and the collection turns
        /// Online; on failure the error is shown and the loading flag is cleared.
        /// </summary>
        public async System.Threading.Tasks.Task CreateLiveSession(ICollection argCollection, Action<CurrentQuota> argOnSuccess, Action argOnError, Dictionary<string, string> argAnalyticsCustomHeader = null, string argParentUuid = "")
        {
            LogLine(TraceLevel.Info, TraceTag.Default, "Capture One Live: Creating new COL session for collection: " + argCollection.CloudId + " with parent " + argParentUuid);

            // InitSessionCreate runs before the sharability check. Its side effects therefore
            // happen even when the collection is then rejected: auto-resume is turned on, the
            // toolbar prompt may appear, and the recipe may be cleared.
            InitSessionCreate();
            // Rejected collections get a generic error dialog and the error callback. No manager
            // is created and no loading flag is set.
            if (CollectionIsSharable(argCollection) == false)
            {
                m_messagePresenter.ThrottledDisplayBriviVelLiveErrorDialog(CloudFetcherError.Unknown, Localize.START_ERROR_TITLE_CAPTUREONE_LIVE_TOOL);
                argOnError.Invoke();
                return;
            }

            // SelectedProcessRecipe is read after InitSessionCreate, so the manager gets a null
            // recipe whenever watermarks are not enabled.
            IBriviVelLiveSessionManager sessionManager = m_captureOneLiveSessionManagerFactory(argCollection, SelectedProcessRecipe, m_subscribersUuid);
            // The collection's status entry stays in loading state until one of the callbacks
            // clears it. While it is loading, SetStatusOfCollection does not query the server.
            UpdateCloudCollectionIsLoading(argCollection.CloudId, true);

            // The parent type is derived only when no parent UUID was passed. In a session
            // document an album yields Album, a favorite folder yields Folder, and anything else
            // yields null. With an explicit parent UUID, parentType is always null, so the
            // project-added dialog in onSuccess is never shown.
            ProjectType? parentType = argParentUuid.IsNullOrEmpty() ? GetParentType(argCollection) : null;

            Action<CloudFetcherError> onError = (CloudFetcherError argCloudFetcherError) =>
            {
                // A project-full error with an explicit parent UUID is not reported to the caller.
                // Instead the parent UUID is written onto any live session and status entry for
                // this collection, and only the loading flag is cleared. argOnError is not invoked
                // on this path.
                if (argCloudFetcherError.ErrorCode == ErrorCode.CaptureOneLiveProjectFull && !argParentUuid.IsNullOrEmpty())
                {
                    foreach(var sessionManagerKey in m_sessionManagersDictionary.Keys.ToList())
                    {
                        CloudSession cloudSession = m_sessionManagersDictionary[sessionManagerKey]?.LiveSession;
                        if (cloudSession != null && cloudSession.CollectionUuid == argCollection.CloudId)
                        {
                            cloudSession.ParentUuid = argParentUuid;
                        }
                    }

                    if (m_cloudCollectionsDictionary.ContainsKey(argCollection.CloudId))
                    {
                        m_cloudCollectionsDictionary[argCollection.CloudId].ParentUuid = argParentUuid;
                    }
                    UpdateCloudCollectionIsLoading(argCollection.CloudId, false);
                    return;
                }

                argOnError.Invoke();
                UpdateCloudCollectionIsLoading(argCollection.CloudId, false);

                // Removes every manager whose LiveSession is still null, which includes the one
                // created for this call if it had been registered. If anything was removed,
                // auto-resume runs again for the whole document so surviving sessions are
                // restored.
                List<string> keys = m_sessionManagersDictionary.Keys.ToList();
                bool resumeSessions = false;
                foreach (var sessionManagerKey in keys)
                {
                    if (m_sessionManagersDictionary[sessionManagerKey]?.LiveSession == null)
                    {
                        m_sessionManagersDictionary.Remove(sessionManagerKey);
                        resumeSessions = true;
                    }
                }
                if (resumeSessions)
                {
                    m_autoResumeManager.ResumeAllSessionsForDocument();
                }
                LiveSessionsListChanged?.Invoke(this, EventArgs.Empty);

                // Reaching the write limit offers an upgrade instead of the generic error dialog.
                // The browser opens and the click is tracked only if the user accepts.
                if (argCloudFetcherError.ErrorCode == ErrorCode.CaptureOneLiveWriteLimitReached)
                {
                    if (m_messagePresenter.DisplayUpgradeToShareAlert())
                    {
                        NavigateToUpgrade();
                        BriviVelLiveUserAnalytics?.TrackUpgradeLinkClickedFromDialog();
                    }
                }
                else
                {
                    m_messagePresenter.ThrottledDisplayBriviVelLiveErrorDialog(argCloudFetcherError, Localize.START_ERROR_TITLE_CAPTUREONE_LIVE_TOOL);
                }
            };

            Action<CreateResponse> onSuccess = (CreateResponse argResponse) =>
            {
                // The upgrade link is refreshed from this response. A missing quota or link resets
                // it to empty.
                m_upgradeURL = argResponse.CurrentQuota?.PromptToUpgradeUrl ?? String.Empty;
                // Registering the manager under the new session UUID makes the session count as
                // Active for GetLiveSessionItemState. The null thumbnail reserves its slot until a
                // thumbnail is fetched.
                m_sessionManagersDictionary[argResponse.CloudSession.Uuid] = sessionManager;
                LiveSessionsThumbnailsDictionary[argResponse.CloudSession.Uuid] = null;
                GetAvailableFeatures(argResponse.CurrentQuota);

                UpdateCollectionStatus(argCollection.CloudId, argResponse.CloudSession);
                argOnSuccess?.Invoke(argResponse.CurrentQuota);
                UpdateCloudCollectionIsLoading(argCollection.CloudId, false);

                // The server's ParentUuid, not the argument, decides where the session appears.
                // With no parent the session goes to the top of the main list and access
                // management opens for it. With a parent it is added to the child list only when
                // that project is the one currently selected.
                if (argResponse.CloudSession.ParentUuid.IsNullOrEmpty())
                {
                    m_liveSessionsList.Insert(0, argResponse.CloudSession);
                    LiveSessionsListChanged?.Invoke(this, EventArgs.Empty);
                    OpenAccessManagement(argResponse.CloudSession.Uuid);
                }
                else if (parentType != null)
                {
                    if (SelectedProject == argResponse.CloudSession.ParentUuid)
                    {
                        m_childSessionsList.Insert(0, argResponse.CloudSession);
                        LiveChildSessionsListChanged?.Invoke(this, EventArgs.Empty);
                    }
                    m_messagePresenter.DisplaySessionAddedToProjectDialog((ProjectType)parentType);
                }
                // The collection is flagged as shared only after lists, status and the caller's
                // callback have been updated.
                argCollection.IsSharedOnline = true;
            };
            // The document UUID is sent as the resource UUID. GetLiveSessionItemState later
            // compares against it to decide whether a listed session belongs to this document.
            await sessionManager.CreateLiveSession(Document.UUID.ToString(), onSuccess, onError, argAnalyticsCustomHeader, argParentUuid, parentType);
        }

        /// <summary>
        /// Deletes a project on the server. On success it removes the project from the list,
        /// detaches and disposes the managers of its child sessions, and resets the project's
        /// status entry to Initial.
        /// </summary>
        public async System.Threading.Tasks.Task StopLiveProject(string argUuid, Action argOnError, Dictionary<string, string> argAnalyticsCustomHeader = null)
        {
            LogLineApplication("Capture One Live: Stopping COL project " + argUuid + ".");

            // Finds the project type whose status entry holds this UUID. If none does, the default
            // KeyValuePair is returned and projectType is the enum's default value, so that type's
            // entry gets the loading and status updates.
            ProjectType projectType = m_cloudProjectCollectionsDictionary.FirstOrDefault(c =>
            {
                return c.Value.CloudUuid == argUuid;
            }).Key;

            UpdateProjectCollectionIsLoading(projectType, true);

            Action<CloudFetcherError> onError = (CloudFetcherError argCloudFetcherError) =>
            {
                LogLine(TraceLevel.Info, TraceTag.Default, $"Capture One Live: Failed to stop COL project {argUuid}, reason: {argCloudFetcherError.ErrorCode}, reference: {argCloudFetcherError.ErrorRefID}.");
                argOnError.Invoke();
                UpdateProjectCollectionIsLoading(projectType, false);
                m_messagePresenter.ThrottledDisplayBriviVelLiveErrorDialog(argCloudFetcherError, Localize.STOP_ERROR_TITLE_CAPTUREONE_LIVE_TOOL);
            };

            Action<ProjectDeleteResponse> onSuccess = (ProjectDeleteResponse argResponse) =>
            {
                LogLine(TraceLevel.Info, TraceTag.Default, "Capture One Live: Stopped COL project " + argUuid + ".");
                RemoveProjectFromList(argUuid);
                // Children are cleaned up through the collection status entries whose ParentUuid
                // is this project, not through the child-session list alone.
                RemoveSessionsOfProjectFromList(argUuid);

                UpdateProjectCollectionStatus(projectType, null);
                UpdateProjectCollectionIsLoading(projectType, false);
            };
            ProjectDeleteRequest projectDeleteRequest = new ProjectDeleteRequest()
            {
                ProjectUuid = argUuid
            };
            await m_liveFetcher.ProjectDelete(projectDeleteRequest, onSuccess, onError, argAnalyticsCustomHeader);
        }

        /// <summary>
        /// Stops a session this document runs. A UUID without a registered manager is treated as
        /// inactive and deleted through a temporary manager instead.
        /// </summary>
        public async System.Threading.Tasks.Task StopLiveSession(string argLiveSessionUuid, Action argOnError, Dictionary<string, string> argAnalyticsCustomHeader = null)
        {
            LogLine(TraceLevel.Info, TraceTag.Default, "Capture One Live: Stopping COL session " + argLiveSessionUuid + ".");

            IBriviVelLiveSessionManager sessionManager;
            if (!m_sessionManagersDictionary.TryGetValue(argLiveSessionUuid, out sessionManager))
            {
                await StopInactiveLiveSession(argLiveSessionUuid, argOnError, argAnalyticsCustomHeader);
                return;
            }

            // Reverse lookup from session UUID to collection CloudId. When no status entry
            // matches, cloudId is null and every collection update below is skipped.
            string cloudId = m_cloudCollectionsDictionary.FirstOrDefault(c =>
            {
                return c.Value.CloudUuid == argLiveSessionUuid;
            }).Key;

            if(cloudId != null)
            {
                UpdateCloudCollectionIsLoading(cloudId, true);
            }

            Action<CloudFetcherError> onError = (CloudFetcherError argCloudFetcherError) =>
            {
                LogLine(TraceLevel.Info, TraceTag.Default, $"Capture One Live: Failed to stop COL session {argLiveSessionUuid}, reason: {argCloudFetcherError.ErrorCode}, reference: {argCloudFetcherError.ErrorRefID}.");
                argOnError.Invoke();
                if (cloudId != null)
                {
                    UpdateCloudCollectionIsLoading(cloudId, false);
                }
                m_messagePresenter.ThrottledDisplayBriviVelLiveErrorDialog(argCloudFetcherError, Localize.STOP_ERROR_TITLE_CAPTUREONE_LIVE_TOOL);
            };

            Action onSuccess = () =>
            {
                LogLine(TraceLevel.Info, TraceTag.Default, "Capture One Live: Stopped COL session " + argLiveSessionUuid + ".");
                // The manager is removed from the dictionary before it is disposed, so the session
                // is no longer reported as Active while teardown runs. The session is then removed
                // from the top-level list or, failing that, the child list.
                m_sessionManagersDictionary.Remove(argLiveSessionUuid);
                sessionManager.Dispose();
                RemoveLiveSessionFromList(argLiveSessionUuid);

                if (cloudId != null)
                {
                    UpdateCollectionStatus(cloudId, null);
                    UpdateCloudCollectionIsLoading(cloudId, false);
                }
            };

            // An empty session UUID is passed because this manager already holds its own session.
            // The inactive path passes the UUID explicitly.
            await sessionManager.DeleteLiveSession(onSuccess, onError, "", argAnalyticsCustomHeader);
        }

        /// <summary>
        /// Opens the upgrade page through the shell so the system's default handler takes it. A
        /// fixed address is used when no quota has supplied a link.
        /// </summary>
        public void NavigateToUpgrade()
        {
            if (m_upgradeURL == String.Empty)
            {
                m_upgradeURL = "https://share.example/";
            }
            System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo(m_upgradeURL) { UseShellExecute = true });
        }

        /// <summary>
        /// Deletes a session this instance has no manager for, for example one started from another
        /// document or left after its collection vanished. The temporary manager is built with no
        /// collection and no recipe, and the using block disposes it after the delete completes.
        /// </summary>
        private async System.Threading.Tasks.Task StopInactiveLiveSession(string argLiveSessionUuid, Action argOnError, Dictionary<string, string> argAnalyticsCustomHeader = null)
        {
            LogLine(TraceLevel.Info, TraceTag.Default, "Capture One Live: Stopping inactive COL session " + argLiveSessionUuid + ".");

            using (IBriviVelLiveSessionManager sessionManager = m_captureOneLiveSessionManagerFactory(null, null, m_subscribersUuid))
            {
                Action<CloudFetcherError> onError = (CloudFetcherError argCloudFetcherError) =>
                {
                    LogLine(TraceLevel.Info, TraceTag.Default, $"Capture One Live: Failed to stop inactive COL session {argLiveSessionUuid}, reason: {argCloudFetcherError.ErrorCode}, reference: {argCloudFetcherError.ErrorRefID}.");
                    argOnError.Invoke();
                    m_messagePresenter.ThrottledDisplayBriviVelLiveErrorDialog(argCloudFetcherError, Localize.STOP_ERROR_TITLE_CAPTUREONE_LIVE_TOOL);
                };

                Action onSuccess = () =>
                {
                    LogLine(TraceLevel.Info, TraceTag.Default, "Capture One Live: Stopped COL session " + argLiveSessionUuid + ".");
                    RemoveLiveSessionFromList(argLiveSessionUuid);

                    // Only the status entry is reset here. There is no loading flag to clear,
                    // because this path never set one.
                    string cloudId = m_cloudCollectionsDictionary.FirstOrDefault(c =>
                    {
                        return c.Value.CloudUuid == argLiveSessionUuid;
                    }).Key;
                    if (cloudId != null)
                    {
                        UpdateCollectionStatus(cloudId, null);
                    }
                };

                await sessionManager.DeleteLiveSession(onSuccess, onError, argLiveSessionUuid);
            }
        }

        /// <summary>
        /// Excluded kinds are checked first, so a collection that implements one of them is
        /// rejected even if it is also a folder or an album. Of the remaining collections, only
        /// folders and albums are sharable; every other type returns false.
        /// </summary>
        public bool CollectionIsSharable(ICollection argCollection)
        {
            if (argCollection is ISmartCollection
                || argCollection is ICloudCollection
                || argCollection is ICatalogAllImagesCollection
                || argCollection is IRecentCollection
                || argCollection is IProjectCollection
                || argCollection is IVirtualFolderCollection)
            {
                return false;
            }
            return argCollection is IFolderCollection || argCollection is IAlbumCollection;
        }

        private void RemoveLiveSessionFromList(string argLiveSessionUuid)
        {
            // Searches the top-level list first and falls back to the child list. Each list raises
            // only its own change event, and nothing is raised when the UUID is in neither list.
            CloudSession item = m_liveSessionsList.FirstOrDefault(argSession => argSession.Uuid == argLiveSessionUuid);
            if (item == null)
            {
                RemoveChildSessionFromList(argLiveSessionUuid);
                return;
            }
            m_liveSessionsList.Remove(item);
            LiveSessionsListChanged?.Invoke(this, EventArgs.Empty);
        }

        private void RemoveProjectFromList(string argUuid)
        {
            CloudProject item = m_liveProjectsList.FirstOrDefault(argProject => argProject.Uuid == argUuid);
            if (item == null)
            {
                return;
            }
            m_liveProjectsList.Remove(item);
            LiveProjectsListChanged?.Invoke(this, EventArgs.Empty);
        }

        private void RemoveChildSessionFromList(string argLiveSessionUuid)
        {
            CloudSession item = m_childSessionsList.FirstOrDefault(argSession => argSession.Uuid == argLiveSessionUuid);
            if (item == null)
            {
                return;
            }
            m_childSessionsList.Remove(item);
            LiveChildSessionsListChanged?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Each collection whose cached ParentUuid equals the project is reset to Initial. Those
        /// that also carry a session UUID are removed from the lists, and their manager is disposed
        /// and unregistered.
        /// </summary>
        private void RemoveSessionsOfProjectFromList(string argProjectUuid)
        {
            foreach (IBriviVelLiveCollection cloudCollection in m_cloudCollectionsDictionary.Values.Where(argCloudCollection => argCloudCollection.ParentUuid == argProjectUuid))
            {
                string cloudUuid = cloudCollection.CloudUuid;
                if (cloudUuid == null)
                {
                    UpdateCollectionStatus(cloudCollection, null);
                }
                else
                {
                    RemoveLiveSessionFromList(cloudUuid);
                    if (m_sessionManagersDictionary.TryGetValue(cloudUuid, out IBriviVelLiveSessionManager sessionManager))
                    {
                        sessionManager?.Dispose();
                        m_sessionManagersDictionary.Remove(cloudUuid);
                    }
                    UpdateCollectionStatus(cloudCollection, null);
                }
            }
        }

        /// <summary>
        /// Resumes a listed session in this document. If a manager is already registered, it
        /// reports success at once; a resume the user triggered also clears the auto-resume error
        /// flag, which turns the toolbar icon back to normal on the next tick.
        /// </summary>
        public async System.Threading.Tasks.Task ResumeLiveSession(CloudSession argLiveSession, string argProcessRecipe, Action argOnSuccess, Action argOnError, Dictionary<string, string> argAnalyticsCustomHeader = null, bool triggeredByTheUser = false)
        {
            LogLine(TraceLevel.Info, TraceTag.Default, "Capture One Live: Resuming COL session " + argLiveSession.Uuid + ".");

            if (m_sessionManagersDictionary.ContainsKey(argLiveSession.Uuid))
            {
                argOnSuccess.Invoke();
                if (triggeredByTheUser)
                {
                    m_autoResumeManager.AutoResumeProcessHasErrors = false;
                }
                return;
            }

            var collections = Document.GetAllCollections(false, true);
            // Matches the collection by CloudId first and falls back to the session's display
            // name. GetAllCollections is called with the arguments false and true here, while
            // project creation uses Document.Collections.
            ICollection collection = collections.FirstOrDefault(col => col.CloudId == argLiveSession.CollectionUuid) ?? collections.FirstOrDefault(col => col.Name == argLiveSession.DisplayName);
            if (collection == null)
            {
                // When the collection is gone the user is asked; if they confirm, the session is
                // deleted on the server. Declining returns without calling either callback.
                if(m_messagePresenter.DisplayCollectionNoLongerExistsErrorDialog())
                {
                    await StopInactiveLiveSession(argLiveSession.Uuid, argOnError, argAnalyticsCustomHeader);
                }
                return;
            }

            await OnResumeLiveSession(argLiveSession.ResourceUuid, argLiveSession.Uuid, collection, argProcessRecipe, argOnSuccess, argOnError, argAnalyticsCustomHeader, triggeredByTheUser);
        }

        /// <summary>
        /// Shared by ResumeLiveSession and ResumeLiveSessionFromCollection. It builds and registers
        /// a manager for the collection, marks the collection as loading and lets the manager
        /// reconnect to the existing session UUID.
        /// </summary>
        private async System.Threading.Tasks.Task OnResumeLiveSession(string argResourceUuid, string argUuid, ICollection argCollection, string argProcessRecipe, Action argOnSuccess, Action argOnError, Dictionary<string, string> argAnalyticsCustomHeader = null, bool triggeredByTheUser = false)
        {
            IDestinationProcessingSettings destinationProcessingSettings = FindRecipeAttachedToSession(argProcessRecipe);
            // A session whose named recipe no longer exists asks the user. Declining aborts
            // without calling either callback; accepting falls back to the current
            // SelectedProcessRecipe, which may be null. An empty recipe name skips the prompt.
            if (destinationProcessingSettings == null && !string.IsNullOrEmpty(argProcessRecipe))
            {
                if (!m_messagePresenter.DisplayRecipeNotFoundAlert())
                {
                    return;
                }
                destinationProcessingSettings = SelectedProcessRecipe;
            }
            IBriviVelLiveSessionManager sessionManager = m_captureOneLiveSessionManagerFactory(argCollection, destinationProcessingSettings, m_subscribersUuid);
            // The manager is registered before the request is sent. While the request runs,
            // GetLiveSessionItemState reports Resuming or Active, and a second ResumeLiveSession
            // for the same UUID returns early.
            m_sessionManagersDictionary[argUuid] = sessionManager;
            UpdateCloudCollectionIsLoading(argCollection.CloudId, true);

            Action<CloudFetcherError> onError = (CloudFetcherError argCloudFetcherError) =>
            {
                LogLine(TraceLevel.Info, TraceTag.Default, $"Capture One Live: Failed to resume COL session {argUuid}, reason: {argCloudFetcherError.ErrorCode}, reference: {argCloudFetcherError.ErrorRefID}.");
                argOnError.Invoke();
                UpdateCloudCollectionIsLoading(argCollection.CloudId, false);
                // Removes and disposes the manager registered for this resume, then prunes any
                // other manager without a LiveSession. Unlike CreateLiveSession, this path does
                // not start auto-resume again.
                if (m_sessionManagersDictionary.TryGetValue(argUuid, out sessionManager))
                {
                    m_sessionManagersDictionary.Remove(argUuid);
                    sessionManager?.Dispose();
                    sessionManager = null;
                }

                foreach (var sessionManagerKey in m_sessionManagersDictionary.Keys.ToList())
                {
                    if (m_sessionManagersDictionary[sessionManagerKey]?.LiveSession == null)
                    {
                        m_sessionManagersDictionary.Remove(sessionManagerKey);
                    }
                }
                LiveSessionsListChanged?.Invoke(this, EventArgs.Empty);
                m_messagePresenter.ThrottledDisplayBriviVelLiveErrorDialog(argCloudFetcherError, Localize.RESUME_ERROR_TITLE_CAPTUREONE_LIVE_TOOL);
            };

            Action<CloudSession> onSuccess = (CloudSession argResumedSession) =>
            {
                LogLine(TraceLevel.Info, TraceTag.Default, "Capture One Live: Resumed COL session " + argResumedSession.Uuid + ".");
                argCollection.IsSharedOnline = true;

                if (triggeredByTheUser)
                {
                    m_autoResumeManager.AutoResumeProcessHasErrors = false;
                }

                UpdateCollectionStatus(argCollection.CloudId, argResumedSession);
                UpdateCloudCollectionIsLoading(argCollection.CloudId, false);

                // A resumed session that is not in the top-level list, such as a project child,
                // just reports success without a list event. Otherwise the list entry is replaced
                // by the newly returned session object before the event is raised.
                CloudSession existingLiveSession = m_liveSessionsList.FirstOrDefault(i => i.Uuid == argResumedSession.Uuid);
                if (existingLiveSession == null)
                {
                    argOnSuccess.Invoke();
                    return;
                }

                int existingLiveSessionIndex = m_liveSessionsList.IndexOf(existingLiveSession);
                if (existingLiveSessionIndex != -1)
                {
                    m_liveSessionsList[existingLiveSessionIndex] = argResumedSession;
                }

                LiveSessionsListChanged?.Invoke(this, EventArgs.Empty);
                argOnSuccess.Invoke();
            };

            await sessionManager.OnResumeLiveSession(argResourceUuid, argUuid, onSuccess, onError, argAnalyticsCustomHeader);
        }

        /// <summary>
        /// Creates an Album or Folder project for this document, then bulk-creates one session per
        /// sharable collection of that kind under the new project. Any type other than Album is
        /// treated as Folder.
        /// </summary>
        public async System.Threading.Tasks.Task CreateLiveProject(ProjectType argType, Action argOnSuccess, Action argOnError, Dictionary<string, string> argAnalyticsCustomHeader = null)
        {
            LogLineApplication($"Capture One Live: Creating new COL project for type: {argType}");
            AddLiveToolInToolbarIfNeeded();

            // Collections are gathered before the request is sent, so a collection added while the
            // request is in flight is not included. For Folder, all sharable folder collections
            // are taken, not only the favorite folders.
            List<ICollection> collections = new List<ICollection>();
            var projectCreateRequest = new ProjectCreateRequest();
            projectCreateRequest.DocumentName = Document.Name;
            projectCreateRequest.ResourceUuid = Document.UUID.ToString();

            if (argType == ProjectType.Album)
            {
                projectCreateRequest.ProjectType = ProjectType.Album;
                projectCreateRequest.DisplayName = I18N.ALBUMS;
                AddSessionCollections<IAlbumCollection>(collections);
            }
            else
            {
                projectCreateRequest.ProjectType = ProjectType.Folder;
                projectCreateRequest.DisplayName = I18N.FAVORITE_FOLDERS;
                AddSessionCollections<IFolderCollection>(collections);
            }
            UpdateProjectCollectionIsLoading(argType, true);

            // As with single sessions, reaching the write limit offers an upgrade instead of the
            // error dialog. LiveProjectsListChanged is raised so the view can leave its loading
            // state.
            Action<CloudFetcherError> onError = (CloudFetcherError argCloudFetcherError) =>
            {
                LogLineApplication($"Capture One Live: Failed to create live project: {argType} with error {argCloudFetcherError}");
                argOnError.Invoke();
                UpdateProjectCollectionIsLoading(argType, false);
                LiveProjectsListChanged?.Invoke(this, EventArgs.Empty);
                
                if (argCloudFetcherError.ErrorCode == ErrorCode.CaptureOneLiveWriteLimitReached)
                {
                    if (m_messagePresenter.DisplayUpgradeToShareAlert())
                    {
                        NavigateToUpgrade();
                        BriviVelLiveUserAnalytics?.TrackUpgradeLinkClickedFromDialog();
                    }
                }
                else
                {
                    m_messagePresenter.ThrottledDisplayBriviVelLiveErrorDialog(argCloudFetcherError, Localize.START_ERROR_TITLE_CAPTUREONE_LIVE_TOOL);
                }
            };

            Action<ProjectCreateResponse> onSuccess = (ProjectCreateResponse argResponse) =>
            {
                LogLineApplication($"Capture One Live: Created new COL project with UUID: {argResponse.CloudProject.Uuid} with number of child collections: {collections.Count}");
                m_liveProjectsList.Insert(0, argResponse.CloudProject);
                LiveProjectsListChanged?.Invoke(this, EventArgs.Empty);

                // CreateSessionsForProject is async void and not awaited. The project status,
                // access management and argOnSuccess therefore run before the bulk session
                // creation has finished.
                CreateSessionsForProject(collections, argResponse.CloudProject.Uuid, argAnalyticsCustomHeader);
                UpdateProjectCollectionStatus(argType, argResponse.CloudProject);
                UpdateProjectCollectionIsLoading(argType, false);
                OpenAccessManagement(argResponse.CloudProject.Uuid, "project/");
                argOnSuccess?.Invoke();
            };
            await m_liveFetcher.ProjectCreate(projectCreateRequest, onSuccess, onError, argAnalyticsCustomHeader); ;
        }

        /// <summary>
        /// Fetches the next page of top-level sessions; the server is asked to leave out sessions
        /// that belong to projects. Passing clearSessionsPast gives fresh cancellation sources, so
        /// a call made after ResetManager is not cancelled at once.
        /// </summary>
        public async System.Threading.Tasks.Task GetCloudSessionList(Action<CurrentQuota> argOnSuccess, Action argOnError, bool clearSessionsPast = false)
        {
            LogLine(TraceLevel.Info, TraceTag.Default, "Capture One Live: Listing all COL sessions.");

            Action<CloudFetcherError> onError = (CloudFetcherError argCloudFetcherError) =>
            {
                LogLine(TraceLevel.Info, TraceTag.Default, $"Capture One Live: Failed to list all COL sessions, reason: {argCloudFetcherError.ErrorCode}, reference: {argCloudFetcherError.ErrorRefID}.");
                argOnError.Invoke();
                // Resetting the token on error makes the next call start again from the first
                // page.
                m_sessionListNextToken = string.Empty;
                m_messagePresenter.ThrottledDisplayBriviVelLiveErrorDialog(argCloudFetcherError);
            };

            Action<CloudSessionListResponse> onSuccess = (CloudSessionListResponse argResponse) =>
            {
                // A response without a session list is handled as an Unknown fetcher error,
                // including the error dialog and the token reset.
                if (argResponse == null || argResponse.CloudSessions == null)
                {
                    onError(CloudFetcherError.Unknown);
                    return;
                }
                LogLine(TraceLevel.Info, TraceTag.Default, "Capture One Live: Listed all COL sessions.");
                if (clearSessionsPast)
                {
                    m_fetcherThumbnailTaskCancelation = new System.Threading.CancellationTokenSource();
                }
                GetAvailableFeatures(argResponse.CurrentQuota);
                // The thumbnail token is read after the possible replacement above, so thumbnails
                // for this page use the fresh source.
                UpdateCloudSessionList(argResponse, m_fetcherThumbnailTaskCancelation.Token);

                m_sessionListNextToken = argResponse.NextPageToken;
                m_upgradeURL = argResponse.CurrentQuota?.PromptToUpgradeUrl ?? String.Empty;
                argOnSuccess.Invoke(argResponse.CurrentQuota);
            };
            if(clearSessionsPast)
            {
                m_fetcherTaskCancelation = new System.Threading.CancellationTokenSource();
            }
            var cloudSessionListRequest = new CloudSessionListRequest();
            cloudSessionListRequest.ExcludeProjectSessions = CloudSessionListRequest.Types.ExcludesProjectSessions.True;
            cloudSessionListRequest.NextPageToken = m_sessionListNextToken;

            // The list task is tracked before it is awaited, so CancelPendingRequests can see it
            // while it is still running.
            var task = m_liveFetcher.List(cloudSessionListRequest, onSuccess, onError, m_fetcherTaskCancelation.Token);
            m_taskList.Add(task);
            await task;
        }

        /// <summary>
        /// Same paging and cancellation scheme as GetCloudSessionList, applied to projects and
        /// their thumbnails.
        /// </summary>
        public async System.Threading.Tasks.Task GetCloudProjectsList(Action<CurrentQuota> argOnSuccess, Action argOnError, bool clearProjectsPast = false)
        {
            LogLine(TraceLevel.Info, TraceTag.Default, "Capture One Live: Listing all COL projects.");

            Action<CloudFetcherError> onError = (CloudFetcherError argCloudFetcherError) =>
            {
                LogLine(TraceLevel.Info, TraceTag.Default, $"Capture One Live: Failed to list all COL projects, reason: {argCloudFetcherError.ErrorCode}, reference: {argCloudFetcherError.ErrorRefID}.");
                argOnError.Invoke();
                m_projectListNextToken = string.Empty;
                m_messagePresenter.ThrottledDisplayBriviVelLiveErrorDialog(argCloudFetcherError);
            };

            Action<ProjectListResponse> onSuccess = (ProjectListResponse argResponse) =>
            {
                if (argResponse == null || argResponse.Projects == null)
                {
                    onError(CloudFetcherError.Unknown);
                    return;
                }

                LogLine(TraceLevel.Info, TraceTag.Default, "Capture One Live: Listed all COL projects.");

                if (clearProjectsPast)
                {
                    m_fetcherThumbnailTaskCancelation = new System.Threading.CancellationTokenSource();
                }
                m_projectListNextToken = argResponse.NextPageToken;
                GetAvailableFeatures(argResponse.CurrentQuota);
                UpdateCloudProjectList(argResponse, m_fetcherThumbnailTaskCancelation.Token);

                m_upgradeURL = argResponse.CurrentQuota?.PromptToUpgradeUrl ?? String.Empty;
                argOnSuccess.Invoke(argResponse.CurrentQuota);
            };
            if (clearProjectsPast)
            {
                m_fetcherTaskCancelation = new System.Threading.CancellationTokenSource();
            }

            var projectListRequest = new ProjectListRequest();
            projectListRequest.NextPageToken = m_projectListNextToken;

            var task = m_liveFetcher.ProjectList(projectListRequest, onSuccess, onError, m_fetcherTaskCancelation.Token);
            m_taskList.Add(task);
            await task;
        }

        /// <summary>
        /// Pages through the child sessions of one project. Unlike the other lists, it never
        /// replaces the thumbnail source and does not update the feature flags or the upgrade link.
        /// </summary>
        public async System.Threading.Tasks.Task GetChildSessionsList(string parentUuid, Action argOnSuccess, Action argOnError, bool clearSessionsPast = false)
        {
            LogLine(TraceLevel.Info, TraceTag.Default, "Capture One Live: Listing child sessions.");

            Action<CloudFetcherError> onError = (CloudFetcherError argCloudFetcherError) =>
            {
                LogLine(TraceLevel.Info, TraceTag.Default, $"Capture One Live: Failed to list child sessions, reason: {argCloudFetcherError.ErrorCode}, reference: {argCloudFetcherError.ErrorRefID}.");
                argOnError.Invoke();
                m_childListNextToken = string.Empty;
                m_messagePresenter.ThrottledDisplayBriviVelLiveErrorDialog(argCloudFetcherError);
            };

            Action<CloudSessionListResponse> onSuccess = (CloudSessionListResponse argResponse) =>
            {
                if (argResponse == null || argResponse.CloudSessions == null)
                {
                    onError(CloudFetcherError.Unknown);
                    return;
                }
                LogLine(TraceLevel.Info, TraceTag.Default, "Capture One Live: Listed child sessions.");

                m_childListNextToken = argResponse.NextPageToken;
                UpdateChildSessionList(argResponse, m_fetcherThumbnailTaskCancelation.Token);

                argOnSuccess.Invoke();
            };
            if (clearSessionsPast)
            {
                m_fetcherTaskCancelation = new System.Threading.CancellationTokenSource();
            }
            var cloudSessionListRequest = new CloudSessionListRequest();
            cloudSessionListRequest.ProjectUuid = parentUuid;
            cloudSessionListRequest.NextPageToken = m_childListNextToken;

            var task = m_liveFetcher.List(cloudSessionListRequest, onSuccess, onError, m_fetcherTaskCancelation.Token);
            m_taskList.Add(task);
            await task;
        }

        /// <summary>
        /// Appends only sessions whose Uuid is not yet listed and raises one change event even if
        /// nothing was added. Thumbnails are then fetched for every session in the response,
        /// including ones already listed. Cancellation ends the thumbnail loop silently.
        /// </summary>
        private async void UpdateCloudSessionList(CloudSessionListResponse argResponse, System.Threading.CancellationToken argCancellationToken)
        {
            foreach (CloudSession cloudSession in argResponse.CloudSessions)
            {
                if (m_liveSessionsList.FirstOrDefault((CloudSession session) => session.Uuid == cloudSession.Uuid) == null)
                {
                    m_liveSessionsList.Add(cloudSession);
                }
            }
            LiveSessionsListChanged?.Invoke(this, EventArgs.Empty);
            try
            {
                var task = GetThumbnails(argResponse.CloudSessions.ToList(), argCancellationToken);
                m_taskList.Add(task);
                await task;
            }
            catch (OperationCanceledException)
            {
                /* Ignore */
            }
        }

        /// <summary>
        /// Project counterpart of UpdateCloudSessionList: de-duplicates by Uuid, raises one event
        /// and loads project thumbnails, ignoring cancellation.
        /// </summary>
        private async void UpdateCloudProjectList(ProjectListResponse argResponse, System.Threading.CancellationToken argCancellationToken)
        {
            foreach (CloudProject cloudProject in argResponse.Projects)
            {
                if (m_liveProjectsList.FirstOrDefault((CloudProject project) => project.Uuid == cloudProject.Uuid) == null)
                {
                    m_liveProjectsList.Add(cloudProject);
                }
            }
            LiveProjectsListChanged?.Invoke(this, EventArgs.Empty);

            try
            {
                var task = GetProjectThumbnails(argResponse.Projects.ToList(), argCancellationToken);
                m_taskList.Add(task);
                await task;
            }
            catch (OperationCanceledException)
            {
                /* Ignore */
            }
        }

        /// <summary>
        /// Child-session counterpart. It fills the session thumbnail dictionary, so child
        /// thumbnails are reported through LiveSessionsListThumbnailFetched.
        /// </summary>
        private async void UpdateChildSessionList(CloudSessionListResponse argResponse, System.Threading.CancellationToken argCancellationToken)
        {
            foreach (CloudSession cloudSession in argResponse.CloudSessions)
            {
                if (m_childSessionsList.FirstOrDefault((CloudSession session) => session.Uuid == cloudSession.Uuid) == null)
                {
                    m_childSessionsList.Add(cloudSession);
                }
            }

            LiveChildSessionsListChanged?.Invoke(this, EventArgs.Empty);

            try
            {
                var task = GetThumbnails(argResponse.CloudSessions.ToList(), argCancellationToken);
                m_taskList.Add(task);
                await task;
            }
            catch (OperationCanceledException)
            {
                /* Ignore */
            }
        }

        /// <summary>
        /// Shared set-up before any session is created. It turns persistent auto-resume on so the
        /// new sessions return with the document, may prompt about the toolbar, and drops the
        /// recipe when watermarks are not enabled.
        /// </summary>
        private void InitSessionCreate()
        {
            m_captureOneLiveAppSettings.BriviVelLiveAutoResumeEnabled = true;
            AddLiveToolInToolbarIfNeeded();
            if (!IsWatermarkEnabled)
            {
                SelectedProcessRecipe = null;
            }
        }

        /// <summary>
        /// Bulk-creates sessions for a new project's collections in one request and handles the
        /// result for each collection separately. The response carries a status code per
        /// collection: success registers a manager, Conflict moves an existing session under the
        /// project, and any other code shows an error.
        /// </summary>
        private async void CreateSessionsForProject(List<ICollection> argCollections, string argParentUuid, Dictionary<string, string> argAnalyticsCustomHeader = null)
        {
            LogLine(TraceLevel.Info, TraceTag.Default, $"Capture One Live: Creating new COL session for collections: {argCollections.Select(c => c.CloudId).ToList()} with parent {argParentUuid}");

            InitSessionCreate();

            Action<CloudFetcherError> onError = (CloudFetcherError argCloudFetcherError) =>
            {
                LiveSessionsListChanged?.Invoke(this, EventArgs.Empty);
                m_messagePresenter.ThrottledDisplayBriviVelLiveErrorDialog(argCloudFetcherError, Localize.START_ERROR_TITLE_CAPTUREONE_LIVE_TOOL);
            };

            Action<BulkSessionCreateResponse> onSuccess = (BulkSessionCreateResponse argResponse) =>
            {
                foreach (BulkSessionCreateResponse.Types.CloudSessionAndResponse cloudSessionResponse in argResponse.CloudSessionList)
                {
                    // Matches each result to its collection by comparing CloudId as text with the
                    // returned CollectionUuid. When there is no match, collection is null and the
                    // per-collection status updates are skipped.
                    var collection = argCollections.FirstOrDefault(col => col.CloudId.ToString() == cloudSessionResponse.CollectionUuid);
                    if (collection != null)
                    {
                        UpdateCloudCollectionIsLoading(collection.CloudId, true);
                    }

                    if (m_liveFetcher.IsSuccessfulStatus((HttpStatusCode)cloudSessionResponse.StatusCode))
                    {
                        // Each successful result gets its own manager, built with the recipe
                        // selected after InitSessionCreate.
                        IBriviVelLiveSessionManager sessionManager = m_captureOneLiveSessionManagerFactory(collection, SelectedProcessRecipe, m_subscribersUuid);
                        // This error handler is handed to the manager for later failures of the
                        // new session. It prunes managers without a LiveSession; if any were
                        // removed, it drops the project from the list and runs auto-resume for the
                        // document again.
                        Action<CloudFetcherError> errorFinal = (CloudFetcherError argCloudFetcherError) =>
                        {
                            List<string> keys = m_sessionManagersDictionary.Keys.ToList();
                            bool shouldRetrySessions = false;
                            foreach (var sessionManagerKey in keys)
                            {
                                if (m_sessionManagersDictionary[sessionManagerKey]?.LiveSession == null)
                                {
                                    m_sessionManagersDictionary.Remove(sessionManagerKey);
                                    shouldRetrySessions = true;
                                }
                            }
                            if (shouldRetrySessions)
                            {
                                CloudProject cloudProject = m_liveProjectsList.FirstOrDefault(x => x.Uuid == argParentUuid);
                                if (cloudProject != null)
                                {
                                    m_liveProjectsList.Remove(cloudProject);
                                }
                                m_autoResumeManager.ResumeAllSessionsForDocument();
                            }
                            LiveSessionsListChanged?.Invoke(this, EventArgs.Empty);

                            m_messagePresenter.ThrottledDisplayBriviVelLiveErrorDialog(argCloudFetcherError, Localize.START_ERROR_TITLE_CAPTUREONE_LIVE_TOOL);
                        };
                        // The manager is set up from the session already created in bulk and the
                        // Signalr value shared by the whole response, instead of issuing its own
                        // create request.
                        sessionManager.SetupAfterSessionsCreated(cloudSessionResponse.CloudSession, errorFinal, argResponse.Signalr);

                        m_sessionManagersDictionary[cloudSessionResponse.CloudSession.Uuid] = sessionManager;
                        LiveSessionsThumbnailsDictionary[cloudSessionResponse.CloudSession.Uuid] = null;

                        if (SelectedProject == cloudSessionResponse.CloudSession.ParentUuid)
                        {
                            m_childSessionsList.Insert(0, cloudSessionResponse.CloudSession);
                            LiveChildSessionsListChanged?.Invoke(this, EventArgs.Empty);
                        }

                        if (collection != null)
                        {
                            UpdateCollectionStatus(collection.CloudId, cloudSessionResponse.CloudSession);
                            collection.IsSharedOnline = true;
                            UpdateCloudCollectionIsLoading(collection.CloudId, false);
                        }
                    }
                    else if (cloudSessionResponse.StatusCode == (int)HttpStatusCode.Conflict)
                    {
                        // A Conflict is handled like the project-full case in CreateLiveSession:
                        // the live session and the status entry of this collection are re-parented
                        // to the new project. No error is shown.
                        foreach (var sessionManagerKey in m_sessionManagersDictionary.Keys.ToList())
                        {
                            CloudSession cloudSession = m_sessionManagersDictionary[sessionManagerKey]?.LiveSession;
                            if (cloudSession != null && cloudSession.CollectionUuid == collection?.CloudId)
                            {
                                cloudSession.ParentUuid = argParentUuid;
                            }
                        }

                        if (collection != null)
                        {
                            if(m_cloudCollectionsDictionary.ContainsKey(collection.CloudId))
                            {
                                m_cloudCollectionsDictionary[collection.CloudId].ParentUuid = argParentUuid;
                            }
                            UpdateCloudCollectionIsLoading(collection.CloudId, false);
                        }
                    }
                    else
                    {
                        // Any other status code is turned directly into an ErrorCode for the
                        // dialog. For example, a numeric status of 500 becomes the ErrorCode with
                        // that numeric value.
                        var error = new CloudFetcherError((ErrorCode)cloudSessionResponse.StatusCode);
                        m_messagePresenter.ThrottledDisplayBriviVelLiveErrorDialog(error, Localize.START_ERROR_TITLE_CAPTUREONE_LIVE_TOOL);
                    }
                }
            };

            // The recipe name is sent as an empty string rather than null. Protobuf string fields
            // do not accept null.
            BulkSessionCreateRequest bulkSessionCreateRequest = new BulkSessionCreateRequest()
            {
                DocumentName = Document.Name,
                ResourceUuid = Document.UUID.ToString(),
                ParentUuid = argParentUuid,
                ProcessRecipeName = string.IsNullOrEmpty(SelectedProcessRecipe?.Name) ? string.Empty : SelectedProcessRecipe?.Name
            };
            // One entry per gathered collection, identified by CloudId as text and labelled with
            // the collection name.
            bulkSessionCreateRequest.CollectionList.AddRange(argCollections.Select(x =>
                new BulkSessionCreateRequest.Types.Collection()
                {
                    CollectionUuid = x.CloudId.ToString(),
                    DisplayName = x.Name
                }));

            await m_liveFetcher.BulkCreate(bulkSessionCreateRequest, onSuccess, onError, argAnalyticsCustomHeader);
        }

        /// <summary>
        /// Clears the selected project, its paging token and the child list. No change event is
        /// raised.
        /// </summary>
        public void ResetChildSessionsList()
        {
            SelectedProject = string.Empty;
            m_childListNextToken = string.Empty;
            m_childSessionsList.Clear();
        }

        /// <summary>
        /// Loads thumbnails one session at a time, awaiting each fetch before starting the next.
        /// Success and failure both raise the fetched event; a failure stores null. Cancellation is
        /// checked after each item and surfaces as OperationCanceledException to the Update
        /// methods.
        /// </summary>
        private async System.Threading.Tasks.Task GetThumbnails(List<CloudSession> argCloudSessions, System.Threading.CancellationToken argCancellationToken)
        {
            foreach (CloudSession session in argCloudSessions)
            {
                Action<byte[]> dataTaken = delegate (byte[] argData)
                {
                    using (var memStream = new System.IO.MemoryStream(argData))
                    using (var image = System.Drawing.Image.FromStream(memStream))
                    {
                        // The stream and the image are disposed only after the image has been
                        // converted to a BitmapSource.
                        System.Windows.Media.Imaging.BitmapSource bitmapSource = BitmapHelper.BitmapToBitmapSource(image);
                        LiveSessionsThumbnailsDictionary[session.Uuid] = bitmapSource;
                        LiveSessionsListThumbnailFetched?.Invoke(this, new LiveThumbnailFetchedEventArgs(session.Uuid));
                    }
                };
                Action<CloudFetcherError> error = delegate (CloudFetcherError _)
                {
                    LiveSessionsThumbnailsDictionary[session.Uuid] = null;
                    LiveSessionsListThumbnailFetched?.Invoke(this, new LiveThumbnailFetchedEventArgs(session.Uuid));
                };

                // The token is also passed to the fetch itself, so a cancelled token may end the
                // current request early as well as stop the loop.
                await m_liveFetcher.Thumbnail(session.Uuid, dataTaken, error, argCancellationToken);
                if (argCancellationToken.IsCancellationRequested)
                {
                    argCancellationToken.ThrowIfCancellationRequested();
                }
            }
        }

        /// <summary>
        /// Project version of GetThumbnails. It fills LiveProjectsThumbnailsDictionary and raises
        /// LiveProjectsListThumbnailFetched.
        /// </summary>
        private async System.Threading.Tasks.Task GetProjectThumbnails(List<CloudProject> argCloudProjects, System.Threading.CancellationToken argCancellationToken)
        {
            foreach (CloudProject project in argCloudProjects)
            {
                Action<byte[]> dataTaken = delegate (byte[] argData)
                {
                    using (var memStream = new System.IO.MemoryStream(argData))
                    using (var image = System.Drawing.Image.FromStream(memStream))
                    {
                        System.Windows.Media.Imaging.BitmapSource bitmapSource = BitmapHelper.BitmapToBitmapSource(image);
                        LiveProjectsThumbnailsDictionary[project.Uuid] = bitmapSource;
                        LiveProjectsListThumbnailFetched?.Invoke(this, new LiveThumbnailFetchedEventArgs(project.Uuid));
                    }
                };
                Action<CloudFetcherError> error = delegate (CloudFetcherError _)
                {
                    LiveProjectsThumbnailsDictionary[project.Uuid] = null;
                    LiveProjectsListThumbnailFetched?.Invoke(this, new LiveThumbnailFetchedEventArgs(project.Uuid));
                };

                await m_liveFetcher.ProjectThumbnail(project.Uuid, dataTaken, error, argCancellationToken);
                if (argCancellationToken.IsCancellationRequested)
                {
                    argCancellationToken.ThrowIfCancellationRequested();
                }
            }
        }

        /// <summary>
        /// Asks the server for the session attached to one collection. A null collection returns at
        /// once and calls neither callback.
        /// </summary>
        public async System.Threading.Tasks.Task RetrieveCollectionStatus(ICollection argCollection, Action<CollectionStatusResponse> argOnSuccess, Action<CloudFetcherError> argOnError)
        {
            if (argCollection == null)
            {
                return;
            }

            Action<CloudFetcherError> cloudFetcherErrorAction = delegate (CloudFetcherError argFetcherError)
            {
                LogLine(TraceLevel.Info, TraceTag.Default, $"Capture One Live: Failed to retrieve the status of the COL collection, reason: {argFetcherError.ErrorCode}, reference: {argFetcherError.ErrorRefID}");
                argOnError(argFetcherError);
            };
            var collectionStatusRequest = new CollectionStatusRequest()
            {
                CollectionUuid = argCollection.CloudId
            };
            Action<CollectionStatusResponse> onSuccess = delegate (CollectionStatusResponse argResponse)
            {
                LogLine(TraceLevel.Info, TraceTag.Default, "Capture One Live: Retrieved collection with uuid: " + argResponse.CloudSession?.Uuid);
                argOnSuccess(argResponse);
            };
            await m_liveFetcher.CollectionStatus(collectionStatusRequest, onSuccess, cloudFetcherErrorAction);
        }

        /// <summary>
        /// The project status is looked up by this document's UUID and the project type, not by a
        /// project UUID.
        /// </summary>
        public async System.Threading.Tasks.Task RetrieveProjectStatus(ProjectType argProjectType, Action<ProjectStatusResponse> argOnSuccess, Action<CloudFetcherError> argOnError)
        {
            Action<CloudFetcherError> cloudFetcherErrorAction = delegate (CloudFetcherError argFetcherError)
            {
                LogLine(TraceLevel.Info, TraceTag.Default, $"Capture One Live: Failed to retrieve the status of the COL collection group, reason: {argFetcherError.ErrorCode}, reference: {argFetcherError.ErrorRefID}");
                argOnError(argFetcherError);
            };

            var projectStatusRequest = new ProjectStatusRequest()
            {
                ResourceUuid = Document.UUID.ToString(),
                ProjectType = argProjectType
            };
            Action<ProjectStatusResponse> onSuccess = delegate (ProjectStatusResponse argResponse)
            {
                LogLine(TraceLevel.Info, TraceTag.Default, $"Capture One Live: Retrieved collection group with uuid: {argResponse.CloudProject.Uuid} and type: {argResponse.CloudProject.ProjectType}");
                argOnSuccess(argResponse);
            };
            await m_liveFetcher.ProjectStatus(projectStatusRequest, onSuccess, cloudFetcherErrorAction);
        }

        public void OpenAccessManagement(ICollection argCollection)
        {
            // Looks up the collection's cached session UUID. Access management does not open while
            // no session UUID is known.
            string uuid = m_cloudCollectionsDictionary[argCollection.CloudId]?.CloudUuid;
            if (uuid == null)
            {
                return;
            }
            OpenAccessManagement(uuid);
        }

        public void OpenAccessManagement(ProjectType argProjectType)
        {
            // Projects open access management under the additional path project/, the same path
            // GetLink uses for projects.
            string uuid = m_cloudProjectCollectionsDictionary[argProjectType]?.CloudUuid;
            if (uuid == null)
            {
                return;
            }
            OpenAccessManagement(uuid, "project/");
        }

        public void OpenAccessManagement(string argUUID, string argAdditionalPath = "")
        {
            // Opening is gated only by IsManageAccessEnabled, which depends on the last quota
            // seen.
            if (IsManageAccessEnabled == false)
            {
                return;
            }
            m_captureOneLiveAccessManagementPresenter.OpenAccessManagementWebView(argUUID, argAdditionalPath, MessagePresenter);
        }

        /// <summary>
        /// A missing quota enables both features. A quota enables them only when its state is
        /// Active or LimitReached; any other state disables both.
        /// </summary>
        private void GetAvailableFeatures(CurrentQuota argCurrentQuota)
        {
            IsManageAccessEnabled = argCurrentQuota == null || argCurrentQuota.State == CurrentQuota.Types.QuotaStatus.Active || argCurrentQuota.State == CurrentQuota.Types.QuotaStatus.LimitReached;
            IsWatermarkEnabled = IsManageAccessEnabled;
        }

        /// <summary>
        /// A session from another document is Inactive. A session with a registered manager is
        /// Active, or Resuming while its manager is still resuming. Any other session of this
        /// document shows as Resume.
        /// </summary>
        public BriviVelLiveItemState GetLiveSessionItemState(CloudSession argLiveSession)
        {
            if (argLiveSession.ResourceUuid != Document.UUID.ToString())
            {
                return BriviVelLiveItemState.Inactive;
            }
            IBriviVelLiveSessionManager sessionManager;
            if (m_sessionManagersDictionary.TryGetValue(argLiveSession.Uuid, out sessionManager))
            {
                if (!sessionManager.IsResuming)
                {
                    return BriviVelLiveItemState.Active;
                }
                return BriviVelLiveItemState.Resuming;
            }
            return BriviVelLiveItemState.Resume;
        }

        /// <summary>
        /// Projects have no per-project state here; every project reports Active.
        /// </summary>
        public BriviVelLiveItemState GetLiveProjectItemState(CloudProject argLiveProject)
        {
            return BriviVelLiveItemState.Active;
        }

        /// <summary>
        /// Only the document's top-level collections of type T that pass CollectionIsSharable are
        /// added.
        /// </summary>
        private void AddSessionCollections<T>(List<ICollection> argCollectionList) where T : ICollection
        {
            argCollectionList.AddRange(Document.Collections.Where(x => x is T && CollectionIsSharable(x)));
        }

        /// <summary>
        /// Returns a project type only for session documents: albums map to Album, favorite folders
        /// map to Folder, and every other case yields null.
        /// </summary>
        private ProjectType? GetParentType(ICollection argCollection)
        {
            ISessionDocument sessionDocument = Document as ISessionDocument;
            if (sessionDocument == null)
            {
                return null;
            }

            if (argCollection is IAlbumCollection)
            {
                return ProjectType.Album;
            }
            if (argCollection is IFolderCollection folderCollection)
            {
                if (!sessionDocument.IsFavoriteFolder(folderCollection))
                {
                    return null;
                }
                return ProjectType.Folder;
            }
            return null;
        }

        /// <summary>
        /// Cancels in-flight list and thumbnail work, then empties the lists, the session
        /// thumbnails, the paging tokens and the selected project. Managers and status entries are
        /// kept.
        /// </summary>
        public void ResetManager()
        {
            CancelPendingRequests();
            LiveSessionsThumbnailsDictionary.Clear();
            m_liveSessionsList.Clear();
            m_liveProjectsList.Clear();
            m_childSessionsList.Clear();
            m_sessionListNextToken = string.Empty;
            m_projectListNextToken = string.Empty;
            m_childListNextToken = string.Empty;
            SelectedProject = string.Empty;
        }

        /// <summary>
        /// Cancels both current token sources and keeps only the tasks that have not completed yet.
        /// </summary>
        private void CancelPendingRequests()
        {
            m_fetcherTaskCancelation.Cancel();
            m_fetcherThumbnailTaskCancelation.Cancel();
            m_taskList.RemoveAll(item => item.IsCompleted);
        }

        /// <summary>
        /// Works out the sharing status of a collection. A registered manager for the collection
        /// means Online without any network call. Otherwise the server is asked: no session gives
        /// Offline, and an existing session gives OfflineWithRecord plus cached UUIDs and recipe
        /// name. An Error status results when the request fails.
        /// </summary>
        private async void SetStatusOfCollection(ICollection argCollection)
        {
            IBriviVelLiveCollection.BriviVelLiveSharingStatus status;
            List<string> uuids = m_sessionManagersDictionary.Keys.ToList();

            if (!m_cloudCollectionsDictionary.ContainsKey(argCollection.CloudId))
            {
                m_cloudCollectionsDictionary[argCollection.CloudId] = new BriviVelLiveCollection();
            }
            IBriviVelLiveCollection cloudCollection = m_cloudCollectionsDictionary[argCollection.CloudId];

            // While a create, resume or stop is in flight for this collection, its status is left
            // to that operation's callbacks.
            if (cloudCollection.Loading)
            {
                return;
            }
            foreach (var uuid in uuids)
            {
                // Compares manager collections by reference, so only a manager built for this same
                // collection object counts.
                if (m_sessionManagersDictionary[uuid]?.Collection == argCollection)
                {
                    cloudCollection.CloudStatus = IBriviVelLiveCollection.BriviVelLiveSharingStatus.Online;
                    return;
                }
            }
            Action<CollectionStatusResponse> onSuccess = (CollectionStatusResponse argResponse) =>
            {
                if (argResponse.CloudSession?.Uuid.IsNullOrEmpty() ?? true)
                {
                    status = IBriviVelLiveCollection.BriviVelLiveSharingStatus.Offline;
                }
                else
                {
                    status = IBriviVelLiveCollection.BriviVelLiveSharingStatus.OfflineWithRecord;
                    // Caching these values is what lets ResumeLiveSessionFromCollection and
                    // StopLiveSessionFromCollection act on a session that is recorded but not
                    // running.
                    cloudCollection.CloudUuid = argResponse.CloudSession?.Uuid;
                    cloudCollection.ParentUuid = argResponse.CloudSession?.ParentUuid;
                    cloudCollection.CloudResourceUuid = argResponse.CloudSession?.ResourceUuid;
                    cloudCollection.ProcessRecipeName = argResponse.CloudSession?.ProcessRecipeName;
                }
                GetAvailableFeatures(argResponse.CurrentQuota);
                cloudCollection.CloudStatus = status;
            };
            Action<CloudFetcherError> onError = (CloudFetcherError argError) =>
            {
                cloudCollection.CloudStatus = IBriviVelLiveCollection.BriviVelLiveSharingStatus.Error;
            };

            await RetrieveCollectionStatus(argCollection, onSuccess, onError);
        }

        /// <summary>
        /// Attaches the handler to the collection's entry before status work starts, then returns
        /// whether the current status is usable. SetStatusOfCollection is async void, so the
        /// returned flag reflects the status known when this method returns. For example, a fresh
        /// entry reports false with status Initial until the server answers.
        /// </summary>
        public (bool, IBriviVelLiveCollection) InitializeStatusOfCollectionAndSubscribeToStatusChangedEvent(ICollection argCollection, EventHandler argEventToSubscribeTo)
        {
            if (!m_cloudCollectionsDictionary.ContainsKey(argCollection.CloudId))
            {
                m_cloudCollectionsDictionary[argCollection.CloudId] = new BriviVelLiveCollection();
            }

            IBriviVelLiveCollection cloudCollection = m_cloudCollectionsDictionary[argCollection.CloudId];
            cloudCollection.SubscribeToEvent(argEventToSubscribeTo);
            SetStatusOfCollection(argCollection);

            // Initial, Error and loading all count as not ready.
            if (cloudCollection.CloudStatus == IBriviVelLiveCollection.BriviVelLiveSharingStatus.Initial ||
                cloudCollection.CloudStatus == IBriviVelLiveCollection.BriviVelLiveSharingStatus.Error ||
                cloudCollection.Loading)
            {
                return (false, cloudCollection);
            }
            return (true, cloudCollection);
        }

        /// <summary>
        /// Creates the entry if needed and delegates to the overload below.
        /// </summary>
        private void UpdateCollectionStatus(string argCloudId, CloudSession argCloudSession)
        {
            if (!m_cloudCollectionsDictionary.ContainsKey(argCloudId))
            {
                m_cloudCollectionsDictionary[argCloudId] = new BriviVelLiveCollection();
            }
            IBriviVelLiveCollection cloudCollection = m_cloudCollectionsDictionary[argCloudId];
            UpdateCollectionStatus(cloudCollection, argCloudSession);
        }

        /// <summary>
        /// A session copies its identifiers and recipe name and sets Online. Null clears them all
        /// and sets Initial.
        /// </summary>
        private void UpdateCollectionStatus(IBriviVelLiveCollection argCloudCollection, CloudSession argCloudSession)
        {
            argCloudCollection.CloudUuid = argCloudSession?.Uuid;
            argCloudCollection.ParentUuid = argCloudSession?.ParentUuid;
            argCloudCollection.CloudResourceUuid = argCloudSession?.ResourceUuid;
            argCloudCollection.ProcessRecipeName = argCloudSession?.ProcessRecipeName;
            argCloudCollection.CloudStatus = argCloudSession != null ? IBriviVelLiveCollection.BriviVelLiveSharingStatus.Online : IBriviVelLiveCollection.BriviVelLiveSharingStatus.Initial;
        }

        /// <summary>
        /// Creates the entry if needed so the flag can be set before any status is known.
        /// </summary>
        private void UpdateCloudCollectionIsLoading(string argCloudId, bool argIsLoading)
        {
            if (!m_cloudCollectionsDictionary.ContainsKey(argCloudId))
            {
                m_cloudCollectionsDictionary[argCloudId] = new BriviVelLiveCollection();
            }
            m_cloudCollectionsDictionary[argCloudId].Loading = argIsLoading;
        }

        /// <summary>
        /// Project counterpart of SetStatusOfCollection. A listed project of this type whose
        /// ResourceUuid is this document's is Online straight away. Otherwise the server is asked,
        /// and a found project is also reported Online instead of a recorded-offline state.
        /// </summary>
        private async void SetStatusOfProject(ProjectType argProjectType)
        {
            var status = IBriviVelLiveCollection.BriviVelLiveSharingStatus.Initial;
            var liveProjects = m_liveProjectsList.ToList();

            if (!m_cloudProjectCollectionsDictionary.ContainsKey(argProjectType))
            {
                m_cloudProjectCollectionsDictionary[argProjectType] = new BriviVelLiveCollection();
            }
            IBriviVelLiveCollection cloudCollection = m_cloudProjectCollectionsDictionary[argProjectType];

            if (cloudCollection.Loading)
            {
                return;
            }

            foreach (var liveProject in liveProjects)
            {
                if (liveProject.ProjectType == argProjectType && liveProject.ResourceUuid == Document.UUID.ToString())
                {
                    cloudCollection.CloudStatus = IBriviVelLiveCollection.BriviVelLiveSharingStatus.Online;
                    return;
                }
            }

            Action<ProjectStatusResponse> onSuccess = (ProjectStatusResponse argResponse) =>
            {
                if (argResponse.CloudProject?.Uuid.IsNullOrEmpty() ?? true)
                {
                    status = IBriviVelLiveCollection.BriviVelLiveSharingStatus.Offline;
                }
                else
                {
                    status = IBriviVelLiveCollection.BriviVelLiveSharingStatus.Online;
                    cloudCollection.CloudUuid = argResponse.CloudProject?.Uuid;
                    cloudCollection.CloudResourceUuid = argResponse.CloudProject?.ResourceUuid;
                }
                GetAvailableFeatures(argResponse.CurrentQuota);
                cloudCollection.CloudStatus = status;
            };
            Action<CloudFetcherError> onError = (CloudFetcherError argError) =>
            {
                cloudCollection.CloudStatus = IBriviVelLiveCollection.BriviVelLiveSharingStatus.Error;
            };

            await RetrieveProjectStatus(argProjectType, onSuccess, onError);
        }

        /// <summary>
        /// Project counterpart of InitializeStatusOfCollectionAndSubscribeToStatusChangedEvent,
        /// with the same readiness rule.
        /// </summary>
        public (bool, IBriviVelLiveCollection) InitializeStatusOfProjectAndSubscribeToStatusChangedEvent(ProjectType argProjectType, EventHandler argEventToSubscribeTo)
        {
            if (!m_cloudProjectCollectionsDictionary.ContainsKey(argProjectType))
            {
                m_cloudProjectCollectionsDictionary[argProjectType] = new BriviVelLiveCollection();
            }

            IBriviVelLiveCollection cloudCollection = m_cloudProjectCollectionsDictionary[argProjectType];
            cloudCollection.SubscribeToEvent(argEventToSubscribeTo);
            SetStatusOfProject(argProjectType);

            if (cloudCollection.CloudStatus == IBriviVelLiveCollection.BriviVelLiveSharingStatus.Initial ||
                cloudCollection.CloudStatus == IBriviVelLiveCollection.BriviVelLiveSharingStatus.Error ||
                cloudCollection.Loading)
            {
                return (false, cloudCollection);
            }
            return (true, cloudCollection);
        }

        /// <summary>
        /// Stores the project's UUID and resource UUID and sets Online. Null clears both and sets
        /// Initial.
        /// </summary>
        private void UpdateProjectCollectionStatus(ProjectType argProjectType, CloudProject argCloudProject)
        {
            if (!m_cloudProjectCollectionsDictionary.ContainsKey(argProjectType))
            {
                m_cloudProjectCollectionsDictionary[argProjectType] = new BriviVelLiveCollection();
            }
            IBriviVelLiveCollection cloudProjectCollection = m_cloudProjectCollectionsDictionary[argProjectType];
            cloudProjectCollection.CloudUuid = argCloudProject?.Uuid;
            cloudProjectCollection.CloudResourceUuid = argCloudProject?.ResourceUuid;
            cloudProjectCollection.CloudStatus = argCloudProject != null ? IBriviVelLiveCollection.BriviVelLiveSharingStatus.Online : IBriviVelLiveCollection.BriviVelLiveSharingStatus.Initial;
        }

        private void UpdateProjectCollectionIsLoading(ProjectType argProjectType, bool argIsLoading)
        {
            if (!m_cloudProjectCollectionsDictionary.ContainsKey(argProjectType))
            {
                m_cloudProjectCollectionsDictionary[argProjectType] = new BriviVelLiveCollection();
            }
            m_cloudProjectCollectionsDictionary[argProjectType].Loading = argIsLoading;
        }

        /// <summary>
        /// Returns silently when the type has no entry or no cached project UUID.
        /// </summary>
        public async System.Threading.Tasks.Task StopLiveProjectFromProjectType(ProjectType argProjectType, Action argOnError, Dictionary<string, string> argAnalyticsCustomHeader = null)
        {
            if (!m_cloudProjectCollectionsDictionary.ContainsKey(argProjectType))
            {
                return;
            }
            IBriviVelLiveCollection cloudProjectCollection = m_cloudProjectCollectionsDictionary[argProjectType];
            if (cloudProjectCollection.CloudUuid == null)
            {
                return;
            }
            LogLine(TraceLevel.Info, TraceTag.Default, "Capture One Live: Stopping COL project " + cloudProjectCollection.CloudUuid + " from right click.");
            await StopLiveProject(cloudProjectCollection.CloudUuid, argOnError, argAnalyticsCustomHeader);
        }

        /// <summary>
        /// Returns silently when the collection has no entry or no cached session UUID. Otherwise
        /// it takes the same path as stopping from the popup.
        /// </summary>
        public async System.Threading.Tasks.Task StopLiveSessionFromCollection(ICollection argCollection, Action argOnError, Dictionary<string, string> argAnalyticsCustomHeader = null)
        {
            if (!m_cloudCollectionsDictionary.ContainsKey(argCollection.CloudId))
            {
                return;
            }
            IBriviVelLiveCollection cloudCollection = m_cloudCollectionsDictionary[argCollection.CloudId];
            if (cloudCollection.CloudUuid == null)
            {
                return;
            }
            LogLine(TraceLevel.Info, TraceTag.Default, "Capture One Live: Stopping COL session " + cloudCollection.CloudUuid + " from right click.");
            await StopLiveSession(cloudCollection.CloudUuid, argOnError, argAnalyticsCustomHeader);
        }

        /// <summary>
        /// Needs both the cached resource UUID and session UUID, which SetStatusOfCollection or a
        /// create or resume fills in. It resumes with the cached recipe name and empty callbacks;
        /// triggeredByTheUser keeps its default of false.
        /// </summary>
        public async System.Threading.Tasks.Task ResumeLiveSessionFromCollection(ICollection argCollection, Dictionary<string, string> argAnalyticsCustomHeader = null)
        {
            if (!m_cloudCollectionsDictionary.ContainsKey(argCollection.CloudId))
            {
                return;
            }
            IBriviVelLiveCollection cloudCollection = m_cloudCollectionsDictionary[argCollection.CloudId];
            if (cloudCollection.CloudResourceUuid == null || cloudCollection.CloudUuid == null)
            {
                return;
            }
            LogLine(TraceLevel.Info, TraceTag.Default, "Capture One Live: Resuming COL session " + cloudCollection.CloudUuid + " from right click.");
            await OnResumeLiveSession(cloudCollection.CloudResourceUuid, cloudCollection.CloudUuid, argCollection, cloudCollection.ProcessRecipeName, delegate { /* Nothing */ }, delegate { /* Nothing */ }, argAnalyticsCustomHeader);
        }

        /// <summary>
        /// Returns an empty string when the entry has no session UUID yet.
        /// </summary>
        public string GetLink(ICollection argCollection)
        {
            IBriviVelLiveCollection cloudCollection = m_cloudCollectionsDictionary[argCollection.CloudId];
            if (cloudCollection is null || cloudCollection.CloudUuid is null)
            {
                return string.Empty;
            }
            return GetLink(cloudCollection.CloudUuid);
        }

        public string GetLink(ProjectType argProjectType)
        {
            IBriviVelLiveCollection cloudCollection = m_cloudProjectCollectionsDictionary[argProjectType];
            if (cloudCollection is null || cloudCollection.CloudUuid is null)
            {
                return string.Empty;
            }
            return GetLink(cloudCollection.CloudUuid, "project/");
        }

        /// <summary>
        /// Joins the base address, the additional path and the UUID. For example, UUID abc with
        /// path project/ gives the base followed by project/abc.
        /// </summary>
        public string GetLink(string argUUID, string argAdditionalPath = "")
        {
            return "https://share.example/" + argAdditionalPath + argUUID;
        }

        /// <summary>
        /// A session without a manager reports null progress and true as the second item. Otherwise
        /// the manager's own tuple is returned.
        /// </summary>
        public (int?, bool) GetProgressForSession(string argLiveSessionUUID)
        {
            IBriviVelLiveSessionManager sessionManager;
            if (!m_sessionManagersDictionary.TryGetValue(argLiveSessionUUID, out sessionManager))
            {
                return (null, true);
            }

            return sessionManager.GetProgress();
        }

        /// <summary>
        /// Averages the progress of all managers whose session belongs to the project, using
        /// integer division and skipping null values. Any true second item makes the result true.
        /// For example, (50,false), (null,true) and (75,false) give (62,true); no matching managers
        /// give (null,false).
        /// </summary>
        public (int?, bool) GetProgressForProject(string argLiveProjectUUID)
        {
            var progressList = m_sessionManagersDictionary.Values.Where(argSessionManager => argSessionManager.LiveSession?.ParentUuid == argLiveProjectUUID)
                                                                    .Select((IBriviVelLiveSessionManager argSessionManager) => argSessionManager.GetProgress());
            bool hasFailedVariants = false;
            List<int> onlyValidProgresses = new List<int>();
            
            foreach (var progress in progressList)
            {
                hasFailedVariants = hasFailedVariants || progress.Item2;
                if (progress.Item1 != null)
                {
                    onlyValidProgresses.Add((int)progress.Item1);
                }
            }

            int? averageOfProgresses = onlyValidProgresses.Any() ? onlyValidProgresses.Sum() / onlyValidProgresses.Count : null;
            return (averageOfProgresses, hasFailedVariants);
        }

        /// <summary>
        /// Unknown session UUIDs are ignored.
        /// </summary>
        public void RetryUploadOfVariants(string argCloudSessionUUID)
        {
            IBriviVelLiveSessionManager sessionManager;
            if(!m_sessionManagersDictionary.TryGetValue(argCloudSessionUUID, out sessionManager))
            {
                return;
            }
            sessionManager.RetryUploadOfVariants();
        }

        private void StartStatusTimer()
        {
            // System.Timers intervals are in milliseconds, so the check runs every 30 seconds on a
            // thread-pool thread.
            m_statusTimer = new System.Timers.Timer(30000);
            m_statusTimer.Elapsed += OnTimedEvent_CheckFailedOperations;
            m_statusTimer.Enabled = true;
        }

        /// <summary>
        /// Stops the timer during the check so ticks cannot overlap, and restarts it afterwards.
        /// </summary>
        private void OnTimedEvent_CheckFailedOperations(object sender, System.Timers.ElapsedEventArgs e)
        {
            if (m_statusTimer != null)
            {
                m_statusTimer.Stop();
            }
            // When auto-resume is off, ShouldDisplayError and the toolbar icon keep their last
            // values.
            if (m_captureOneLiveAppSettings.BriviVelLiveAutoResumeEnabled)
            {
                ShouldDisplayError = false;
                // The icon shows an error when auto-resume reported errors, any running top-level
                // session has failed variants, or there is no network connection.
                if (m_autoResumeManager.AutoResumeProcessHasErrors || 
                    HasFailedVariants() || 
                    NetworkStatusHelper.IsConnectedToNetwork() == false)
                {
                    ShouldDisplayError = true;
                }

                IToolbarActionsProvider toolbarActionsProvider = m_toolbarActionsProviderGetter(Document);

                // The provider can be null, and the icon is updated only while the Live tool is on
                // the toolbar.
                if (toolbarActionsProvider != null && toolbarActionsProvider.ToolExistsInToolbar(c_toolbarLiveItemId))
                {
                    toolbarActionsProvider.UpdateLiveToolStatusIcon(ShouldDisplayError);
                }
            }
            if (m_statusTimer != null)
            {
                m_statusTimer.Start();
            }
        }

        private bool HasFailedVariants()
        {
            bool hasFailedVariants = false;
            // Only top-level sessions are inspected here. The tick runs on a pool thread, so the
            // list is held while it is enumerated.
            lock (m_liveSessionsList.SyncRoot)
            {
                foreach (CloudSession cloudSession in m_liveSessionsList)
                {
                    IBriviVelLiveSessionManager liveSessionManager;
                    // Only sessions with a registered manager count, and the scan stops at the
                    // first one that has failed variants.
                    if (m_sessionManagersDictionary.TryGetValue(cloudSession.Uuid, out liveSessionManager) && liveSessionManager.HasFailedVariants)
                    {
                        hasFailedVariants = true;
                        break;
                    }
                }
            }
            return hasFailedVariants;
        }

        /// <summary>
        /// Detaches the handler before stopping and disposing, so no further tick reaches this
        /// instance.
        /// </summary>
        private void StopStatusTimer()
        {
            if (m_statusTimer == null)
            {
                return;
            }
            m_statusTimer.Elapsed -= OnTimedEvent_CheckFailedOperations;
            m_statusTimer.Stop();
            m_statusTimer.Dispose();
        }

        /// <summary>
        /// Order matters here. The timer goes first so no tick runs during teardown, and
        /// ResetManager cancels requests before the token sources are disposed, since Cancel on a
        /// disposed source throws.
        /// </summary>
        public void Dispose()
        {
            StopStatusTimer();
            ResetManager();
            m_fetcherTaskCancelation.Dispose();
            m_fetcherThumbnailTaskCancelation.Dispose();
            // Detaches each status entry's subscribed handler before the managers are disposed.
            foreach (var cloudCollection in m_cloudCollectionsDictionary)
            {
                cloudCollection.Value.UnsubscribeEventFromHandler();
            }
            foreach(var sessionManager in m_sessionManagersDictionary)
            {
                sessionManager.Value.Dispose();
            }
            m_autoResumeManager.Dispose();
            m_liveFetcher.Dispose();
            LiveSessionsListChanged = null;
            // Removes the handler the constructor may have attached, in case the collections never
            // finished loading.
            Document.CollectionsLoadedEvent -= OnCollectionsLoaded;
        }
    }
}
