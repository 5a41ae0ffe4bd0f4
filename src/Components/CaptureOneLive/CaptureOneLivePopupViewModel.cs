/*
 * Builds and runs a popup for sharing the open document's collections live. It fills a folder
 * drop-down from the current session or catalog document and lets the user pick a collection, an
 * all-albums entry or an all-favorites entry, then start sharing it. It also shows the shared
 * projects and sessions. All cloud work goes through the popup manager: requests are queued on a
 * background thread through the dispatcher, and results come back through success and failure
 * callbacks or through list-changed and thumbnail events. The handlers of those events move
 * property writes to the main thread. Project pages are fetched before session pages, a child view
 * pages through the sessions of one project, and only Dispose detaches the five manager
 * subscriptions made in the constructor.
 */
using CaptureOne.Cloud;
using GARTARO.C1.Core.ModelEntities;
using GARTARO.C1.Core.DestinationProcessing;
using GARTARO.C1.Core.ImageProcessing;
using GARTARO.C1.Core.Interfaces;
using GARTARO.C1.Core.Messaging;
using GARTARO.C1.Core.PlugIn.Tools.Queuing;
using GARTARO.C1.Core.Session;
using GARTARO.C1.Framework;
using GARTARO.C1.Framework.Collections;
using GARTARO.C1.PostprocessingAndExport;
using GARTARO.C1.ViewModels.CaptureHandling.ViewModels;
using GARTARO.C1.ViewModels.Menu;
using GARTARO.C1.ViewModels.MVVM.Commands;
using GARTARO.C1.ViewModels.Tools;
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using GARTARO.C1.Localization;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using GARTARO.C1.ViewModels.Components.BriviVelLive;

namespace GARTARO.C1.ViewModels.Components.CaptureOneLive
{
    /// <summary>
    /// Bound properties are written on the main thread through the dispatcher, while the has-more
    /// flags are also written inside fetch callbacks; callers must call Dispose to detach the event
    /// handlers from the manager.
    /// </summary>
    public  class CaptureOneLivePopupViewModel : ViewModelBase, IDisposable
    {
        /// <summary>
        /// Source of the document, the project and session lists, thumbnail caches and next-page
        /// tokens, and the target of every cloud call; the constructor dereferences it, so
        /// construction requires a non-null manager.
        /// </summary>
        private IBriviVelLivePopupManager m_captureOneLivePopupManager;

        /// <summary>
        /// Starts as an empty list so the LINQ lookups in the thumbnail handlers work before the
        /// first list event; later it is only replaced by newly built lists, never modified in
        /// place.
        /// </summary>
        private IEnumerable<CaptureOneLiveItemViewModel> m_cloudList = new List<CaptureOneLiveItemViewModel>();
        private IEnumerable<CaptureOneLiveItemViewModel> m_childSessions = new List<CaptureOneLiveItemViewModel>();
        /// <summary>
        /// One shared dictionary with a single entry, origin set to toolbar_popup, handed to every
        /// create call and item view model built here.
        /// </summary>
        private Dictionary<string, string> m_analyticsCustomHeader;
        /// <summary>
        /// Each is true when the manager's matching next-page token is non-empty; they are volatile
        /// because fetch callbacks may write them off the main thread while LoadMore reads them.
        /// </summary>
        private volatile bool m_sessionListHasMore;
        private volatile bool m_projectListHasMore;
        private volatile bool m_childListHasMore;
        /// <summary>
        /// Fallback image shown when the manager's thumbnail cache holds a null entry for an item.
        /// </summary>
        private ImageSource m_emptyThumbnail;
        private readonly IBriviVelLiveMessagePresenter m_messagePresenter;
        /// <summary>
        /// Called when the user picks the error-log answer of the failed-variants dialog, after
        /// IsOpen has been set to false.
        /// </summary>
        private readonly Action m_showErroLog;

        private ICollectionMenuHelper m_collectionMenuHelper;

        /// <summary>
        /// Selector entry meaning nothing is chosen: its Collection is null and its type is
        /// Collection, so CheckFolderCollectionIsValid rejects it and the start button stays
        /// disabled; failed validation falls back to this same instance.
        /// </summary>
        private CaptureOneLiveCollectionMenuItem m_placeholderCollectionMenuItem =
            new CaptureOneLiveCollectionMenuItem(Localize.CHOOSE_MENU_ITEM_PLACEHOLDER_CAPTUREONE_LIVE_TOOL,
                null, CaptureOneLiveCollectionMenuItem.MenuItemType.Collection);

        /// <summary>
        /// Sole entry of CollectionActions; SelectCaptureFolderExecute recognises it by reference
        /// and creates an album instead of selecting it.
        /// </summary>
        private CaptureOneLiveCollectionMenuItem m_newAlbumCollectionMenuItem =
            new CaptureOneLiveCollectionMenuItem(Localize.NEW_ALBUM_MENU_ITEM_CAPTUREONE_LIVE_TOOL,
                null, CaptureOneLiveCollectionMenuItem.MenuItemType.Collection);

        /// <summary>
        /// Current drop-down choice; StartSharing uses its type to choose between a
        /// single-collection session and a project.
        /// </summary>
        private CaptureOneLiveCollectionMenuItem m_currentFolder;

        /// <summary>
        /// Raised to true only around blocking calls (dialogs and album creation) and lowered right
        /// after each one returns.
        /// </summary>
        private bool m_staysOpen;
        private bool m_areOptionsEnabled;
        private bool m_isFixedCollectionsSeparatorVisible;
        private bool m_isUserCollectionsSeparatorVisible;
        private bool m_isFavoriteCollectionsSeparatorVisible;
        private bool m_isWatermarkSectionExpanded;
        private bool m_isWatermarkEnabled;
        private bool m_isUpgradeToUnlimitedVisible;
        private bool m_isStartSharingButtonEnabled;
        /// <summary>
        /// Starts true; the only write to false is when the user opens the error log from the
        /// failed-variants dialog.
        /// </summary>
        private bool m_isOpen = true;
        /// <summary>
        /// Set true by a project item's navigate callback and false by BackToProjectsCommand; it
        /// routes LoadMore to child-session paging.
        /// </summary>
        private bool m_isInChildView;
        private bool m_isLoadingMore;
        private bool m_isSessionListLoadingMore;
        private bool m_isProjectListLoadingMore;
        private bool m_isChildListLoadingMore;
        private LiveSessionListStatus m_sessionListStatus;
        private LiveSessionListStatus m_childListStatus;
        private string m_activeSessionsLabel;
        private GridLength m_sessionColumnWidth;
        private GridLength m_childSessionColumnWidth;

        private HeaderProcessRecipeMenuItemViewModel m_selectedProcessRecipe;
        private readonly IBriviVelLiveDispatcher m_captureOneLiveDispatcher;
        /// <summary>
        /// Snapshot of the document's primary selected collection, taken once in the constructor
        /// and used only to preselect a menu entry.
        /// </summary>
        private ICollection m_selectedCollection;

        /// <summary>
        /// After a session-list event this holds project items followed by session items; after a
        /// project-list event it holds project items only.
        /// </summary>
        public IEnumerable<CaptureOneLiveItemViewModel> CloudList
        {
            get { return m_cloudList; }
            private set { this.NotifyIfValueChanged(value, ref m_cloudList); }
        }

        public IEnumerable<CaptureOneLiveItemViewModel> ChildSessions
        {
            get => m_childSessions;
            private set => this.NotifyIfValueChanged(value, ref m_childSessions);
        }

        /// <summary>
        /// Uses the == operator instead of NotifyIfValueChanged; assigning the item already
        /// selected raises no notification.
        /// </summary>
        public CaptureOneLiveCollectionMenuItem CurrentFolder
        {
            get { return m_currentFolder; }
            set
            {
                if (m_currentFolder == value) return;
                m_currentFolder = value;
                OnPropertyChanged();
            }
        }

        public bool StaysOpen
        {
            get { return m_staysOpen; }
            set { this.NotifyIfValueChanged(value, ref m_staysOpen); }
        }

        public bool IsOpen
        {
            get => m_isOpen;
            set => this.NotifyIfValueChanged(value, ref m_isOpen);
        }

        public bool AreOptionsEnabled
        {
            get { return m_areOptionsEnabled; }
            private set { this.NotifyIfValueChanged(value, ref m_areOptionsEnabled); }
        }

        public bool IsFixedCollectionsSeparatorVisible
        {
            get { return m_isFixedCollectionsSeparatorVisible; }
            private set { this.NotifyIfValueChanged(value, ref m_isFixedCollectionsSeparatorVisible); }
        }

        public bool IsUserCollectionsSeparatorVisible
        {
            get { return m_isUserCollectionsSeparatorVisible; }
            private set { this.NotifyIfValueChanged(value, ref m_isUserCollectionsSeparatorVisible); }
        }

        public bool IsFavoriteCollectionsSeparatorVisible
        {
            get { return m_isFavoriteCollectionsSeparatorVisible; }
            private set { this.NotifyIfValueChanged(value, ref m_isFavoriteCollectionsSeparatorVisible); }
        }

        public bool IsWatermarkSectionExpanded
        {
            get { return m_isWatermarkSectionExpanded; }
            set { this.NotifyIfValueChanged(value, ref m_isWatermarkSectionExpanded); }
        }

        public bool IsWatermarkEnabled
        {
            get { return m_isWatermarkEnabled;}
            set { this.NotifyIfValueChanged(value, ref m_isWatermarkEnabled); }
        }

        public bool IsUpgradeToUnlimitedVisible
        {
            get => m_isUpgradeToUnlimitedVisible;
            private set => this.NotifyIfValueChanged(value, ref m_isUpgradeToUnlimitedVisible);
        }

        public bool IsStartSharingButtonEnabled
        {
            get { return m_isStartSharingButtonEnabled; }
            private set { this.NotifyIfValueChanged(value, ref m_isStartSharingButtonEnabled); }
        }

        public bool IsInChildView
        {
            get => m_isInChildView;
            private set => this.NotifyIfValueChanged(value, ref m_isInChildView);
        }

        public bool IsLoadingMore { 
            get => m_isLoadingMore;
            private set => this.NotifyIfValueChanged(value, ref m_isLoadingMore);
        }

        /// <summary>
        /// IsLoadingMore is recomputed whenever this, IsProjectListLoadingMore or SessionListStatus
        /// changes: it is true only when either list is fetching another page and the status is not
        /// Loading. Example: status NonEmpty, projects idle, this set true gives IsLoadingMore
        /// true; with status Loading it stays false.
        /// </summary>
        public bool IsSessionListLoadingMore 
        { 
            get => m_isSessionListLoadingMore;
            private set
            {
                this.NotifyIfValueChanged(value, ref m_isSessionListLoadingMore);
                IsLoadingMore = SessionListStatus != LiveSessionListStatus.Loading && (value || IsProjectListLoadingMore);
            }
        }

        /// <summary>
        /// Same rule as IsSessionListLoadingMore, with the new value standing for the project flag.
        /// </summary>
        public bool IsProjectListLoadingMore 
        {
            get => m_isProjectListLoadingMore;
            private set 
            {
                this.NotifyIfValueChanged(value, ref m_isProjectListLoadingMore);
                IsLoadingMore = SessionListStatus != LiveSessionListStatus.Loading && (value || IsSessionListLoadingMore);
            }
        }


        /// <summary>
        /// Not part of IsLoadingMore; set true by LoadMoreChildSessions and cleared only in
        /// OnManagerChildListUpdated.
        /// </summary>
        public bool IsChildListLoadingMore { 
            get => m_isChildListLoadingMore;
            private set => this.NotifyIfValueChanged(value, ref m_isChildListLoadingMore);
        }

        /// <summary>
        /// Loading from construction until a list event or a failure callback changes it; setting
        /// Loading also forces IsLoadingMore to false.
        /// </summary>
        public LiveSessionListStatus SessionListStatus
        {
            get => m_sessionListStatus;
            private set
            {
                this.NotifyIfValueChanged(value, ref m_sessionListStatus);
                IsLoadingMore = value != LiveSessionListStatus.Loading && (IsProjectListLoadingMore || IsSessionListLoadingMore);
            }
        }
        

        /// <summary>
        /// Written here only by OnManagerChildListUpdated, which picks NonEmpty or Empty from the
        /// child item count.
        /// </summary>
        public LiveSessionListStatus ChildListStatus
        {
            get => m_childListStatus;
            set => this.NotifyIfValueChanged(value, ref m_childListStatus);
        }

        /// <summary>
        /// Switches to the no-active-collections text when the session list ends Empty or Error,
        /// and back to the active title otherwise.
        /// </summary>
        public string ActiveSessionsLabel
        {
            get => m_activeSessionsLabel;
            private set => this.NotifyIfValueChanged(value, ref m_activeSessionsLabel);
        }

        public GridLength SessionColumnWidth
        {
            get => m_sessionColumnWidth;
            set => this.NotifyIfValueChanged(value, ref m_sessionColumnWidth);
        }

        public GridLength ChildSessionColumnWidth
        {
            get => m_childSessionColumnWidth;
            set => this.NotifyIfValueChanged(value, ref m_childSessionColumnWidth);
        }

        /// <summary>
        /// PopulateFolderMenu replaces these with new list instances rather than clearing them;
        /// UserCollections gets a change notification only after album creation.
        /// </summary>
        public List<CollectionMenuItem> FixedCollections { get; private set; }
        public List<CollectionMenuItem> UserCollections { get; private set; }
        public List<CaptureOneLiveCollectionMenuItem> ShareAllAlbums { get; private set; }

        public List<CaptureOneLiveCollectionMenuItem> ShareAllFavorites { get; private set; }
        public List<CollectionMenuItem> UserFavorites { get; private set; }
        /// <summary>
        /// Fixed at construction to the single new-album entry.
        /// </summary>
        public List<CollectionMenuItem> CollectionActions { get; }

        /// <summary>
        /// Read once from the provider's Destinations in the constructor.
        /// </summary>
        public IEnumerable<IDestinationProcessingSettings> ProcessRecipes { get; }
        /// <summary>
        /// Rebuilt on every read: a None entry that is checked when no recipe is selected, a
        /// separator, then one entry per recipe that is checked when it is the same instance as the
        /// selected recipe. Choosing an entry assigns a new header view model, which raises this
        /// property again. The last argument is true for None and for recipes whose WatermarkType
        /// is nonzero.
        /// </summary>
        public IEnumerable<IMenuItemViewModel> ProcessRecipeListItems => 
            new IMenuItemViewModel[]
                {
                    new CheckableMenuItemViewModel(Localize.NONE_RECIPE_MENU_ITEM_CAPTUREONE_LIVE_TOOL, 
                        this.SelectedProcessRecipe?.ProcessRecipe == null, 
                        () => SelectedProcessRecipe = new HeaderProcessRecipeMenuItemViewModel(null), true),
                    new SeparatorMenuItemViewModel()
                }
                .Concat(
                    ProcessRecipes
                    .Select(p =>
                        new CheckableMenuItemViewModel(p.Name,
                            this.SelectedProcessRecipe?.ProcessRecipe == p,
                            () => SelectedProcessRecipe = new HeaderProcessRecipeMenuItemViewModel(p), p.WatermarkType != 0)));

        /// <summary>
        /// Only on an actual change does it re-raise ProcessRecipeListItems, so the check marks
        /// rebuild, and copy the recipe to the manager; a header wrapping null gives the manager a
        /// null recipe.
        /// </summary>
        public HeaderProcessRecipeMenuItemViewModel SelectedProcessRecipe
        {
            get => m_selectedProcessRecipe;
            set 
            {
                if (this.NotifyIfValueChanged(value, ref m_selectedProcessRecipe))
                {
                    OnPropertyChanged("ProcessRecipeListItems");
                    m_captureOneLivePopupManager.SelectedProcessRecipe = m_selectedProcessRecipe?.ProcessRecipe;
                }
            }
        }

        public ICommand SelectCaptureFolderCommand { get; }
        public ICommand OpenDropDownCommand { get; }
        public ICommand StartSharingCommand { get; }
        public ICommand UpgradeQuotaCommand { get; }
        public ICommand BackToProjectsCommand { get; }

        /// <summary>
        /// Used only by the failed-variants dialog and null-checked at each use; the upgrade banner
        /// click is tracked through the manager's own analytics object instead.
        /// </summary>
        private IBriviVelLiveUserAnalytics CaptureOneLiveCustomAnalytics { get; }

        public CaptureOneLivePopupViewModel(ICollectionMenuHelper argCollectionMenuHelper, IDestinationProcessingSettingsProvider argDestinationProvider, IBriviVelLivePopupManager argCaptureOneLivePopupManager, 
            ImageSource argEmptyThumbnail, IBriviVelLiveMessagePresenter argMessagePresenter, Action argShowErrorLog, IBriviVelLiveDispatcher argCaptureOneLiveDispatcher, IBriviVelLiveUserAnalytics argCaptureOneLiveCustomAnalytics)
        {
            // Created up front so these properties are non-null before PopulateFolderMenu replaces
            // them.
            FixedCollections = new List<CollectionMenuItem>();
            UserCollections = new List<CollectionMenuItem>();
            UserFavorites = new List<CollectionMenuItem>();
            ShareAllAlbums = new List<CaptureOneLiveCollectionMenuItem>();
            ShareAllFavorites = new List<CaptureOneLiveCollectionMenuItem>();
            CollectionActions = new List<CollectionMenuItem> { m_newAlbumCollectionMenuItem };
            ProcessRecipes = argDestinationProvider.Destinations;
            m_captureOneLivePopupManager = argCaptureOneLivePopupManager;
            // Weak subscriptions, so these handler registrations do not keep this view model alive
            // through the manager; Dispose still removes them explicitly.
            WeakEventManager<IBriviVelLivePopupManager, EventArgs>.AddHandler(m_captureOneLivePopupManager, nameof(IBriviVelLivePopupManager.LiveSessionsListChanged), OnManagerSessionListUpdated);
            WeakEventManager<IBriviVelLivePopupManager, LiveThumbnailFetchedEventArgs>.AddHandler(m_captureOneLivePopupManager, nameof(IBriviVelLivePopupManager.LiveSessionsListThumbnailFetched), OnSessionListThumbnailFetched);
            WeakEventManager<IBriviVelLivePopupManager, EventArgs>.AddHandler(m_captureOneLivePopupManager, nameof(IBriviVelLivePopupManager.LiveProjectsListChanged), OnManagerProjectListUpdated);
            WeakEventManager<IBriviVelLivePopupManager, EventArgs>.AddHandler(m_captureOneLivePopupManager, nameof(IBriviVelLivePopupManager.LiveChildSessionsListChanged), OnManagerChildListUpdated);
            WeakEventManager<IBriviVelLivePopupManager, LiveThumbnailFetchedEventArgs>.AddHandler(m_captureOneLivePopupManager, nameof(IBriviVelLivePopupManager.LiveProjectsListThumbnailFetched), OnProjectListThumbnailFetched);
            m_collectionMenuHelper = argCollectionMenuHelper;

            m_emptyThumbnail = argEmptyThumbnail;
            m_messagePresenter = argMessagePresenter;
            m_showErroLog = argShowErrorLog;
            m_captureOneLiveDispatcher = argCaptureOneLiveDispatcher;
            CaptureOneLiveCustomAnalytics = argCaptureOneLiveCustomAnalytics;
            m_analyticsCustomHeader = new Dictionary<string, string>() { { "origin", "toolbar_popup" } };
            // Read before PopulateFolderMenu and SelectCurrentCollectionIfExists, which use it to
            // preselect the matching entry.
            m_selectedCollection = m_captureOneLivePopupManager.Document.PrimarySelectedCollection;
            SelectCaptureFolderCommand = new SimpleCommand(SelectCaptureFolderExecute);
            OpenDropDownCommand = new SimpleCommand(OpenDropDown);
            StartSharingCommand = new SimpleCommand(StartSharing);
            UpgradeQuotaCommand = new SimpleCommand(NavigateToUpgrade);
            BackToProjectsCommand = new SimpleCommand(CleanChildSessions);
            IsWatermarkSectionExpanded = false;
            IsWatermarkEnabled = false;
            // Through the setter, so IsLoadingMore is forced false while the first lists load.
            SessionListStatus = LiveSessionListStatus.Loading;
            // Written to the field, so no change notification is raised during construction.
            m_activeSessionsLabel = Localize.ACTIVE_LIVE_SHARINGS_TITLE_CAPTUREONE_LIVE_TOOL;
            m_sessionListHasMore = false;
            IsSessionListLoadingMore = false;
            IsChildListLoadingMore = false;
            IsInChildView = false;
            // Options and the start button stay off until UpdatePopupBasedOnQuota runs after a
            // successful project or session fetch.
            StartNewSharingDeactivated();
            // The menu must be filled before SelectCurrentCollectionIfExists searches
            // UserCollections and FixedCollections.
            PopulateFolderMenu();
            // Mirrors the manager's current recipe; the setter writes that same recipe back to the
            // manager.
            SelectedProcessRecipe = new HeaderProcessRecipeMenuItemViewModel(m_captureOneLivePopupManager.SelectedProcessRecipe);
            SelectCurrentCollectionIfExists();

            // Initial load fetches projects first. If another project page exists, sessions are
            // deferred: m_sessionListHasMore is set true so that, once LoadMore has used up the
            // project pages, it falls through to LoadMoreSessions and fetches the first session
            // page. Otherwise the first session page is requested right here.
            m_captureOneLiveDispatcher.ExecuteOnBackgroundThread(() =>
            {
                m_captureOneLivePopupManager.GetCloudProjectsList(argQuota =>
                {
                    // Written in the fetch callback before any dispatching, which is one reason
                    // the flag is volatile.
                    m_projectListHasMore = !string.IsNullOrEmpty(m_captureOneLivePopupManager.ProjectListNextToken);

                    m_captureOneLiveDispatcher.ExecuteOnMainThread(() =>
                    {
                        IsProjectListLoadingMore = false;
                        UpdatePopupBasedOnQuota(argQuota);
                    });

                    if (m_projectListHasMore)
                    {
                        m_sessionListHasMore = true;
                        return;
                    }

                    IsSessionListLoadingMore = true;

                    // On success the session has-more flag comes from the manager's token and the
                    // quota updates the popup, all on the main thread.
                    m_captureOneLivePopupManager.GetCloudSessionList(argQuota => {
                        m_captureOneLiveDispatcher.ExecuteOnMainThread(() =>
                        {
                            m_sessionListHasMore = !string.IsNullOrEmpty(m_captureOneLivePopupManager.SessionListNextToken);
                            IsSessionListLoadingMore = false;
                            UpdatePopupBasedOnQuota(argQuota);
                        });
                    },
                    () => {
                        // A failed session fetch marks the list Error and shows the
                        // no-active-collections header.
                        m_captureOneLiveDispatcher.ExecuteOnMainThread(() =>
                        {
                            IsSessionListLoadingMore = false;
                            SessionListStatus = LiveSessionListStatus.Error;
                            ActiveSessionsLabel = Localize.NO_ACTIVE_COLLECTIONS_CAPTURE_ONE_LIVE;
                        });
                    });
                }, () =>
                {
                    // A failed project fetch marks the list Error; sessions are not requested at
                    // all in that case.
                    m_captureOneLiveDispatcher.ExecuteOnMainThread(() =>
                    {
                        SessionListStatus = LiveSessionListStatus.Error;
                        ActiveSessionsLabel = Localize.NO_ACTIVE_COLLECTIONS_CAPTURE_ONE_LIVE;
                    });                     
                });
            });

            // The child column starts at zero width and the session column takes all remaining
            // space.
            ChildSessionColumnWidth = new GridLength(0);
            SessionColumnWidth = new GridLength(1, GridUnitType.Star);
        }

        private void StartSharing(object argParam)
        {
            // CheckFolderCollectionIsValid runs first and resets an invalid selection to the
            // placeholder; nothing is sent without a document or a selection.
            if (!CheckFolderCollectionIsValid() || m_captureOneLivePopupManager.Document == null || m_currentFolder == null)
            {
                return;
            }

            // Options are disabled while the request is in flight. The failure callback turns them
            // back on. On success, UpdatePopupBasedOnQuota does this for collections, and the
            // project success path does it itself.
            StartNewSharingDeactivated();

            // Collection-type selections create a single session; Albums, Favorites and any other
            // type create a project.
            if (m_currentFolder.LiveMenuItemType == CaptureOneLiveCollectionMenuItem.MenuItemType.Collection)
            {
                StartSharingCollection();
                return;
            }

            StartSharingProject();
        }

        private void StartSharingCollection()
        {
            if (m_currentFolder == null)
            {
                return;
            }

            // On success the selector goes back to the placeholder and the returned quota
            // re-enables options, so validation then leaves the start button off until a new
            // folder is picked.
            Action<CurrentQuota> onSuccess = argQuota =>
            {
                m_captureOneLiveDispatcher.ExecuteOnMainThread(() =>
                {
                    CurrentFolder = m_placeholderCollectionMenuItem;
                    UpdatePopupBasedOnQuota(argQuota);
                });
            };

            m_captureOneLiveDispatcher.ExecuteOnBackgroundThread(() =>
            {
                // m_currentFolder is read when the queued work runs, not when
                // StartSharingCollection is called; failure re-enables options directly.
                m_captureOneLivePopupManager?.CreateLiveSession(m_currentFolder.Collection, onSuccess, () => StartNewSharingActivated(), m_analyticsCustomHeader);
            });
        }

        private void StartSharingProject()
        {
            if (m_currentFolder == null)
            {
                return;
            }

            // Albums maps to an album project; every other type reaching here, such as Favorites,
            // maps to a folder project. Only the type is sent, no collection.
            ProjectType projectType = m_currentFolder.LiveMenuItemType == CaptureOneLiveCollectionMenuItem.MenuItemType.Albums ? ProjectType.Album : ProjectType.Folder;

            // Creating a project returns no quota, so the selector is reset and the options are
            // turned back on here.
            Action onSuccess = () =>
            {
                m_captureOneLiveDispatcher.ExecuteOnMainThread(() =>
                {
                    CurrentFolder = m_placeholderCollectionMenuItem;
                    StartNewSharingActivated();
                });
            };

            m_captureOneLiveDispatcher.ExecuteOnBackgroundThread(() =>
            {
                m_captureOneLivePopupManager?.CreateLiveProject(projectType, onSuccess, () => StartNewSharingActivated(), m_analyticsCustomHeader);
            });
        }

        private void NavigateToUpgrade(object a)
        {
            // Both calls go through the manager, and the click is recorded with its analytics
            // object rather than CaptureOneLiveCustomAnalytics.
            m_captureOneLivePopupManager?.NavigateToUpgrade();
            m_captureOneLivePopupManager?.BriviVelLiveUserAnalytics?.TrackUpgradeLinkClickedFromBanner();
        }

        private void CleanChildSessions(object a)
        {
            // Back command: leaves the child view, clears the selected project to an empty string
            // and asks the manager to reset its child list; ChildSessions itself changes only when
            // the manager raises its child-list event.
            IsInChildView = false;
            m_captureOneLivePopupManager.SelectedProject = string.Empty;
            m_captureOneLivePopupManager.ResetChildSessionsList();            
        }

        public void StartNewSharingDeactivated()
        {
            // Dispatches to the main thread, so it can be called from background callbacks as well
            // as from the UI.
            m_captureOneLiveDispatcher.ExecuteOnMainThread(() =>
            {
                AreOptionsEnabled = false;
                IsStartSharingButtonEnabled = false;
            });
        }

        public void StartNewSharingActivated()
        {
            // Options come back on, but the start button follows CheckFolderCollectionIsValid, so
            // it stays off while the placeholder is selected.
            m_captureOneLiveDispatcher.ExecuteOnMainThread(() =>
            {
                AreOptionsEnabled = true;
                CheckFolderCollectionIsValid();
            });
        }

        /// <summary>
        /// Takes the new-album entry, any other live menu item (placeholder or share-all entries,
        /// used as is), or a plain CollectionMenuItem, which is wrapped as a Collection-type live
        /// item; any other argument leaves the selection unchanged. The final validation disables
        /// the button and falls back to the placeholder when needed.
        /// </summary>
        private void SelectCaptureFolderExecute(object argFolder)
        {
            var captureOneLiveCollectionMenuItem = argFolder as CaptureOneLiveCollectionMenuItem;

            if (captureOneLiveCollectionMenuItem != null)
            {
                if (captureOneLiveCollectionMenuItem == m_newAlbumCollectionMenuItem)
                {
                    // Album creation blocks with StaysOpen raised; the menu is then rebuilt so the
                    // new album can be found by CloudId in UserCollections.
                    StaysOpen = true;
                    var newAlbum = m_captureOneLivePopupManager.CreateNewAlbum();
                    StaysOpen = false;
                    PopulateFolderMenu();
                    OnPropertyChanged(nameof(UserCollections));
                    // If creation returns null, the placeholder is wrapped in a new item with a
                    // null collection and the final validation swaps in the placeholder itself; if
                    // the album is not found, CurrentFolder becomes null and validation does the
                    // same.
                    var folderMenuItem = newAlbum != null ? FindCollection(UserCollections, newAlbum.CloudId) : m_placeholderCollectionMenuItem;
                    CurrentFolder = folderMenuItem != null ? new CaptureOneLiveCollectionMenuItem(folderMenuItem.Name, folderMenuItem.Collection, CaptureOneLiveCollectionMenuItem.MenuItemType.Collection) : null;
                }
                else
                {
                    CurrentFolder = captureOneLiveCollectionMenuItem;
                }
            }
            else
            {
                var folderCollectionMenuItem = argFolder as CollectionMenuItem;

                if (folderCollectionMenuItem != null)
                {
                    CurrentFolder = new CaptureOneLiveCollectionMenuItem(folderCollectionMenuItem.Name, folderCollectionMenuItem.Collection, CaptureOneLiveCollectionMenuItem.MenuItemType.Collection);
                }
            }

            CheckFolderCollectionIsValid();
        }

        private void SelectCurrentCollectionIfExists()
        {
            // Preselection order is user albums, then fixed collections; favorites are not
            // searched, and a null snapshot or no match selects the placeholder.
            if (m_selectedCollection == null)
            {
                SelectCaptureFolderExecute(m_placeholderCollectionMenuItem);
                return;
            }

            //look for user created collections first
            var userCollectionMenuItem = FindCollection(UserCollections, m_selectedCollection.CloudId);

            if (userCollectionMenuItem != null)
            {
                SelectCaptureFolderExecute(userCollectionMenuItem);
                return;
            }

            //look for fixed collections second
            var fixedCollectionMenuItem = FindCollection(FixedCollections, m_selectedCollection.CloudId);

            if (fixedCollectionMenuItem != null)
            {
                SelectCaptureFolderExecute(fixedCollectionMenuItem);
                return;
            }

            SelectCaptureFolderExecute(m_placeholderCollectionMenuItem);
        }

        private void UpdatePopupBasedOnQuota(CurrentQuota argQuota)
        {
            // A null quota or the Free or Starter state hides the upgrade banner and enables
            // watermarking; any other state shows the banner, disables watermarking and resets the
            // recipe to None. Example: state Free gives IsUpgradeToUnlimitedVisible false and
            // IsWatermarkEnabled true, with the recipe untouched.
            var isUnlimitedQuota = argQuota == null || argQuota.State == CurrentQuota.Types.QuotaStatus.Free || argQuota.State == CurrentQuota.Types.QuotaStatus.Starter;
            IsUpgradeToUnlimitedVisible = !isUnlimitedQuota;
            IsWatermarkEnabled = isUnlimitedQuota;
            if (!IsWatermarkEnabled)
            {
                SelectedProcessRecipe = new HeaderProcessRecipeMenuItemViewModel(null);
            }

            // Either way options are re-enabled and the current selection is validated again.
            StartNewSharingActivated();
        }

        private void OpenDropDown(object argParam)
        {
            // The menu is rebuilt each time the drop-down opens so it reflects the document's
            // current collections, and validation then drops a selection whose collection has been
            // disposed.
            PopulateFolderMenu();
            CheckFolderCollectionIsValid();
        }

        private void PopulateFolderMenu()
        {
            FixedCollections = new List<CollectionMenuItem>();
            UserCollections = new List<CollectionMenuItem>();
            UserFavorites = new List<CollectionMenuItem>();
            ShareAllAlbums = new List<CaptureOneLiveCollectionMenuItem>();
            ShareAllFavorites = new List<CaptureOneLiveCollectionMenuItem>();

            // Session documents fill fixed collections, favorites, albums and the share-all
            // entries; any other document is treated as a catalog and fills only user albums, so
            // the fixed and favorite separators stay hidden.
            if (m_captureOneLivePopupManager.Document is ISessionDocument sessionDocument)
            {
                AddSessionCollectionsToDropdownFolder(sessionDocument);
            }
            else
            {
                AddCatalogCollectionsToDropdownFolder(m_captureOneLivePopupManager.Document as ICatalogDocument);
            }

            IsFixedCollectionsSeparatorVisible = FixedCollections.Count != 0;
            IsUserCollectionsSeparatorVisible = UserCollections.Count != 0;
            IsFavoriteCollectionsSeparatorVisible = UserFavorites.Count != 0;
        }

        private void AddSessionCollectionsToDropdownFolder(ISessionDocument argSession)
        {
            m_collectionMenuHelper.AddSessionFixedCollections(FixedCollections, argSession);
            m_collectionMenuHelper.AddSessionFavorites(UserFavorites, argSession);
            m_collectionMenuHelper.AddSessionAlbums(UserCollections, argSession);
            
            // Share-all entries have a null collection and type Albums or Favorites, which
            // validation accepts, and are added only when the matching list is non-empty.
            if (!UserCollections.IsNullOrEmpty())
            {
                ShareAllAlbums.Add(new CaptureOneLiveCollectionMenuItem(Localize.SHARE_ALL_ALBUMS_MENU_ITEM_CAPTUREONE_LIVE_TOOL, null, CaptureOneLiveCollectionMenuItem.MenuItemType.Albums));
            }

            if (!UserFavorites.IsNullOrEmpty())
            {
                ShareAllFavorites.Add(new CaptureOneLiveCollectionMenuItem(Localize.SHARE_ALL_FAVORITES_MENU_ITEM_CAPTUREONE_LIVE_TOOL, null, CaptureOneLiveCollectionMenuItem.MenuItemType.Favorites));
            }
        }

        private void AddCatalogCollectionsToDropdownFolder(ICatalogDocument catalog)
        {
            m_collectionMenuHelper.AddCatalogUserAlbumCollections(UserCollections, catalog);
        }

        private bool CheckFolderCollectionIsValid()
        {
            // && binds tighter than ||, so the collection checks apply only to Collection-type
            // items: a null selection fails, a Collection item fails when its collection is null
            // or disposed, and Albums or Favorites items always pass. Example: the placeholder
            // gives false and turns the button off; the share-all-albums entry gives true.
            if (CurrentFolder == null || CurrentFolder.LiveMenuItemType == CaptureOneLiveCollectionMenuItem.MenuItemType.Collection && (CurrentFolder.Collection == null || CurrentFolder.Collection.IsDisposed))
            {
                IsStartSharingButtonEnabled = false;
                // Side effect callers rely on: a failed check also resets the selection to the
                // placeholder.
                CurrentFolder = m_placeholderCollectionMenuItem;
                return false;
            }

            IsStartSharingButtonEnabled = true;
            return true;
        }

        /// <summary>
        /// Depth-first search returning the first match in list order. An item with children counts
        /// as a group: only its children are searched and its own collection is not compared.
        /// Example: for [Group{A, B}, C], looking up B's CloudId recurses into the group and
        /// returns B, and C is never reached.
        /// </summary>
        private CollectionMenuItem FindCollection(List<CollectionMenuItem> argCollectionMenuItems, string argCloudId)
        {
            foreach (CollectionMenuItem collectionMenuItem in argCollectionMenuItems)
            {
                if (collectionMenuItem.CollectionMenuItemChildren.Count > 0)
                {
                    var result = FindCollection(collectionMenuItem.CollectionMenuItemChildren, argCloudId);
                    if (result == null)
                    {
                        continue;
                    }

                    return result;
                }

                if (collectionMenuItem.Collection.CloudId == argCloudId)
                {
                    return collectionMenuItem;
                }
            }

            return null;
        }

        /// <summary>
        /// Passed to each session item view model and called with that session's UUID. The blocking
        /// dialog runs with StaysOpen raised. The error-log answer closes the popup before calling
        /// the log action, retry asks the manager to upload that session's variants again, and
        /// cancel or any other answer only records analytics.
        /// </summary>
        private void DisplayFailedVariantsErrorDialog(string argCloudSessionUUID)
        {
            StaysOpen = true;
            var result = m_messagePresenter.DisplayFailedVariantsErrorDialog();
            StaysOpen = false;

            switch (result)
            {
                case FailedVariantsErrorDialogResponse.ShowErrorLog:
                    IsOpen = false;
                    m_showErroLog();
                    CaptureOneLiveCustomAnalytics?.TrackSessionSentToLiveFailedOpenLog();
                    return;
                case FailedVariantsErrorDialogResponse.Retry:
                    m_captureOneLivePopupManager.RetryUploadOfVariants(argCloudSessionUUID);
                    CaptureOneLiveCustomAnalytics?.TrackSessionSentToLiveFailedRetry();
                    return;
                case FailedVariantsErrorDialogResponse.Cancel:
                default:
                    CaptureOneLiveCustomAnalytics?.TrackSessionSentToLiveFailedClose();
                    return;
            }
        }

        private void OnManagerSessionListUpdated(object argSender, EventArgs argE)
        {
            // The list is rebuilt from scratch: project items from CreateProjectList first, then
            // one item per manager session. Items are built on the thread that raised the event,
            // and only the property writes go through the main-thread dispatcher.
            List<CaptureOneLiveItemViewModel> itemViewModels = new List<CaptureOneLiveItemViewModel>();
            itemViewModels = this.CreateProjectList();
            var sessions = m_captureOneLivePopupManager.LiveSessionsList.ToList();
            // Wraps the blocking stop-sharing confirmation with StaysOpen raised and returns the
            // user's answer to the item view model.
            var displayStopSharingWarning = new Func<bool>(() => 
            {
                StaysOpen = true;
                var stopConfirmed = m_messagePresenter.DisplayStopSharingDialog();
                StaysOpen = false;
                return stopConfirmed;
            });

            foreach (var session in sessions)
            {
                var vm = new CaptureOneLiveSessionItemViewModel(session, m_captureOneLivePopupManager, m_captureOneLivePopupManager.Document.MessageBus, displayStopSharingWarning, DisplayFailedVariantsErrorDialog, m_captureOneLivePopupManager.GetLiveSessionItemState(session), m_captureOneLiveDispatcher, m_analyticsCustomHeader);
                // A cache entry marks the thumbnail loaded even when its value is null, in which
                // case the empty image is shown; items without an entry wait for a thumbnail
                // event.
                if (m_captureOneLivePopupManager.LiveSessionsThumbnailsDictionary.TryGetValue(session.Uuid, out var thumbnail))
                {
                    vm.ThumbnailBitmap = thumbnail ?? m_emptyThumbnail;
                    vm.IsThumbnailLoaded = true;
                }
                itemViewModels.Add(vm);
            }

            m_captureOneLiveDispatcher.ExecuteOnMainThread(() =>
            {
                CloudList = itemViewModels;

                // Projects count toward the item total here, so a list with projects but no
                // sessions is NonEmpty.
                SessionListStatus = CloudList.Any() ? LiveSessionListStatus.NonEmpty : LiveSessionListStatus.Empty;

                ActiveSessionsLabel = SessionListStatus == LiveSessionListStatus.Empty
                    ? Localize.NO_ACTIVE_COLLECTIONS_CAPTURE_ONE_LIVE
                    : Localize.ACTIVE_LIVE_SHARINGS_TITLE_CAPTUREONE_LIVE_TOOL;
            });
        }

        private void OnManagerProjectListUpdated(object argSender, EventArgs argE)
        {
            // Replaces CloudList with project items only, so session items are gone until the next
            // session-list event.
            var list = CreateProjectList();
            m_captureOneLiveDispatcher.ExecuteOnMainThread(() =>
            {
                CloudList = list;

                // An empty project list leaves status and label unchanged, so a list still Loading
                // keeps waiting for the session result.
                if (CloudList.Any())
                {
                    SessionListStatus = LiveSessionListStatus.NonEmpty;
                    ActiveSessionsLabel = Localize.ACTIVE_LIVE_SHARINGS_TITLE_CAPTUREONE_LIVE_TOOL;
                }
            });
        }

        private List<CaptureOneLiveItemViewModel> CreateProjectList()
        {
            var itemViewModels = new List<CaptureOneLiveItemViewModel>();
            var projects = m_captureOneLivePopupManager.LiveProjectsList.ToList();
            var displayStopSharingWarning = new Func<bool>(() =>
            {
                StaysOpen = true;
                var stopConfirmed = m_messagePresenter.DisplayStopSharingDialog();
                StaysOpen = false;
                return stopConfirmed;
            });

            // The callback only switches IsInChildView; the project's sessions arrive later
            // through the manager's child-list event.
            var navigateToChildSessionsCallback = new Action(() =>
            {
                IsInChildView = true;
            });

            foreach (var project in projects)
            {
                var vm = new CaptureOneLiveProjectItemViewModel(project, m_captureOneLivePopupManager, m_captureOneLivePopupManager.Document.MessageBus, displayStopSharingWarning, navigateToChildSessionsCallback, m_captureOneLivePopupManager.GetLiveProjectItemState(project), m_captureOneLiveDispatcher, m_analyticsCustomHeader);

                if (m_captureOneLivePopupManager.LiveProjectsThumbnailsDictionary.TryGetValue(project.Uuid, out var thumbnail))
                {
                    vm.ThumbnailBitmap = thumbnail ?? m_emptyThumbnail;
                    vm.IsThumbnailLoaded = true;
                }

                itemViewModels.Add(vm);
            }
            return itemViewModels;
        }

        private void OnManagerChildListUpdated(object argSender, EventArgs argE)
        {
            // Child items reuse the session thumbnail cache and the failed-variants dialog, just
            // as top-level sessions do.
            var itemViewModels = new List<CaptureOneLiveSessionItemViewModel>();
            var sessions = m_captureOneLivePopupManager.LiveChildSessionsList.ToList();
            var displayStopSharingWarning = new Func<bool>(() =>
            {
                StaysOpen = true;
                var stopConfirmed = m_messagePresenter.DisplayStopSharingDialog();
                StaysOpen = false;
                return stopConfirmed;
            });

            foreach (var session in sessions)
            {
                var vm = new CaptureOneLiveSessionItemViewModel(session, m_captureOneLivePopupManager, m_captureOneLivePopupManager.Document.MessageBus, displayStopSharingWarning, DisplayFailedVariantsErrorDialog, m_captureOneLivePopupManager.GetLiveSessionItemState(session), m_captureOneLiveDispatcher, m_analyticsCustomHeader);

                if (m_captureOneLivePopupManager.LiveSessionsThumbnailsDictionary.TryGetValue(session.Uuid, out var thumbnail))
                {
                    vm.ThumbnailBitmap = thumbnail ?? m_emptyThumbnail;
                    vm.IsThumbnailLoaded = true;
                }

                itemViewModels.Add(vm);
            }

            m_captureOneLiveDispatcher.ExecuteOnMainThread(() =>
            {
                ChildSessions = itemViewModels;
                ChildListStatus = ChildSessions.Any() ? LiveSessionListStatus.NonEmpty : LiveSessionListStatus.Empty;

                // The only place the child has-more flag and IsChildListLoadingMore are updated
                // after a child fetch.
                m_childListHasMore = !string.IsNullOrEmpty(m_captureOneLivePopupManager.ChildSessionListNextToken);
                IsChildListLoadingMore = false;
            });
        }

        private void OnSessionListThumbnailFetched(object argSender, LiveThumbnailFetchedEventArgs argThumbnailFetchedEventArgs)
        {
            // Events carry only a UUID, and the image is read from the manager's cache. Sessions
            // are looked up in CloudList first, then in ChildSessions; a UUID matching neither is
            // ignored.
            var sessionViewModel = CloudList.FirstOrDefault(vm => vm.Uuid == argThumbnailFetchedEventArgs.UUID);
            sessionViewModel = sessionViewModel ?? ChildSessions.FirstOrDefault(vm => vm.Uuid == argThumbnailFetchedEventArgs.UUID);

            if (sessionViewModel == null)
            {
                return;
            }

            if (m_captureOneLivePopupManager.LiveSessionsThumbnailsDictionary.TryGetValue(sessionViewModel.Uuid, out var thumbnail))
            {
                m_captureOneLiveDispatcher.ExecuteOnMainThread(() =>
                {
                    sessionViewModel.ThumbnailBitmap = thumbnail ?? m_emptyThumbnail;
                    sessionViewModel.IsThumbnailLoaded = true;
                });
            }
        }

        private void OnProjectListThumbnailFetched(object argSender, LiveThumbnailFetchedEventArgs argThumbnailFetchedEventArgs)
        {
            // Projects are looked up only in CloudList and read from the project thumbnail cache.
            var projectViewModel = CloudList.FirstOrDefault(vm => vm.Uuid == argThumbnailFetchedEventArgs.UUID);

            if (projectViewModel == null)
            {
                return;
            }

            if (m_captureOneLivePopupManager.LiveProjectsThumbnailsDictionary.TryGetValue(projectViewModel.Uuid, out var thumbnail))
            {
                m_captureOneLiveDispatcher.ExecuteOnMainThread(() =>
                {
                    projectViewModel.ThumbnailBitmap = thumbnail ?? m_emptyThumbnail;
                    projectViewModel.IsThumbnailLoaded = true;
                });
            }
        }

        /// <summary>
        /// Paging entry point for callers. Child sessions come first while in the child view, then
        /// project pages while any remain, then session pages. Example: with m_projectListHasMore
        /// false and m_sessionListHasMore true from the deferred initial load, the first call
        /// fetches the first session page.
        /// </summary>
        public void LoadMore()
        {
            if (IsInChildView)
            {
                LoadMoreChildSessions();
                return;
            }

            if (m_projectListHasMore)
            {
                LoadMoreProjects();
                return;
            }

            LoadMoreSessions();
        }

        private void LoadMoreSessions()
        {
            // IsSessionListLoadingMore is set before queueing, so overlapping calls do nothing; a
            // failure marks the whole list Error and stops further session paging.
            if (m_sessionListHasMore && !IsSessionListLoadingMore)
            {
                IsSessionListLoadingMore = true;
                m_captureOneLiveDispatcher.ExecuteOnBackgroundThread(() =>
                {
                    this.m_captureOneLivePopupManager?.GetCloudSessionList(argQuota =>
                    {
                        m_captureOneLiveDispatcher.ExecuteOnMainThread(() =>
                        {
                            m_sessionListHasMore = !string.IsNullOrEmpty(m_captureOneLivePopupManager.SessionListNextToken);
                            IsSessionListLoadingMore = false;
                            UpdatePopupBasedOnQuota(argQuota);
                        });
                    }, () =>
                    {
                        m_captureOneLiveDispatcher.ExecuteOnMainThread(() =>
                        {
                            SessionListStatus = LiveSessionListStatus.Error;
                            ActiveSessionsLabel = Localize.NO_ACTIVE_COLLECTIONS_CAPTURE_ONE_LIVE;
                            m_sessionListHasMore = false;
                            IsSessionListLoadingMore = false;
                        });
                    }, false);
                });
            }
        }

        private void LoadMoreProjects()
        {
            // A project failure only stops project paging; with m_projectListHasMore now false,
            // the next LoadMore call moves on to sessions.
            if (m_projectListHasMore && !IsProjectListLoadingMore)
            {
                IsProjectListLoadingMore = true;
                m_captureOneLiveDispatcher.ExecuteOnBackgroundThread(() =>
                {
                    this.m_captureOneLivePopupManager?.GetCloudProjectsList(argQuota =>
                    {
                        m_captureOneLiveDispatcher.ExecuteOnMainThread(() =>
                        {
                            m_projectListHasMore = !string.IsNullOrEmpty(m_captureOneLivePopupManager.ProjectListNextToken);
                            IsProjectListLoadingMore = false;
                            UpdatePopupBasedOnQuota(argQuota);
                        });
                    }, () =>
                    {
                        m_captureOneLiveDispatcher.ExecuteOnMainThread(() =>
                        {
                            m_projectListHasMore = false;
                            IsProjectListLoadingMore = false;
                        });
                    }, false);
                });
            }
        }

        private void LoadMoreChildSessions()
        {
            // Both callbacks passed below are empty; the has-more flag and IsChildListLoadingMore
            // change only when OnManagerChildListUpdated handles the manager's child-list event.
            if (m_childListHasMore && !IsChildListLoadingMore)
            {
                if (m_captureOneLivePopupManager != null)
                {
                    IsChildListLoadingMore = true;
                    m_captureOneLiveDispatcher.ExecuteOnBackgroundThread(() =>
                    {
                        m_captureOneLivePopupManager.GetChildSessionsList(m_captureOneLivePopupManager.SelectedProject, 
                            () => 
                            { 
                            }, 
                            () => 
                            {
                            },
                            false

                        );                        
                    });
                }
            }
        }

        public void Dispose()
        {
            // Removes the five weak subscriptions made in the constructor; nothing else is
            // released here.
            if (m_captureOneLivePopupManager != null)
            {
                WeakEventManager<IBriviVelLivePopupManager, EventArgs>.RemoveHandler(m_captureOneLivePopupManager, nameof(IBriviVelLivePopupManager.LiveSessionsListChanged), OnManagerSessionListUpdated);
                WeakEventManager<IBriviVelLivePopupManager, LiveThumbnailFetchedEventArgs>.RemoveHandler(m_captureOneLivePopupManager, nameof(IBriviVelLivePopupManager.LiveSessionsListThumbnailFetched), OnSessionListThumbnailFetched);
                WeakEventManager<IBriviVelLivePopupManager, LiveThumbnailFetchedEventArgs>.RemoveHandler(m_captureOneLivePopupManager, nameof(IBriviVelLivePopupManager.LiveProjectsListThumbnailFetched), OnProjectListThumbnailFetched);
                WeakEventManager<IBriviVelLivePopupManager, EventArgs>.RemoveHandler(m_captureOneLivePopupManager, nameof(IBriviVelLivePopupManager.LiveProjectsListChanged), OnManagerProjectListUpdated);
                WeakEventManager<IBriviVelLivePopupManager, EventArgs>.RemoveHandler(m_captureOneLivePopupManager, nameof(IBriviVelLivePopupManager.LiveChildSessionsListChanged), OnManagerChildListUpdated);
            }
        }
    }
}
