/*
 * Declares the contracts for the Live cloud sharing feature. A popup manager lists cloud sessions
 * and projects, creates, stops and resumes them, and opens access management. A per-collection
 * session manager creates, resumes and deletes one cloud session and reports upload progress.
 * Helper interfaces cover uploading and converting variants, showing dialogs, dispatching work to
 * threads, tracking analytics, auto-resuming sessions and debouncing. Most operations are
 * asynchronous and report back through success and error callbacks rather than return values, and
 * the popup manager obtains session managers through SessionManagerFactory.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.IO;
using System.Threading.Tasks;
using System.Windows.Media;
using BriviVel.Cloud;
using CaptureOne.Cloud;
using Google.Protobuf;
using GARTARO.C1.Cloud.Fetcher;
using GARTARO.C1.Core;
using GARTARO.C1.Core.DestinationProcessing;
using GARTARO.C1.Core.ModelEntities;
using GARTARO.C1.Core.Utility;
using GARTARO.C1.Plugins.Verification;

namespace GARTARO.C1.ViewModels.Components.BriviVelLive;

public interface IBriviVelLivePopupManager : IDisposable
{
    ICaptureOneDocument Document { get; }
    IEnumerable<CloudSession> LiveSessionsList { get; }
    IEnumerable<CloudProject> LiveProjectsList { get; }
    IEnumerable<CloudSession> LiveChildSessionsList { get; }
    /// <summary>
    /// Thumbnail maps are keyed by string, and each fetched thumbnail is announced through an event
    /// carrying LiveThumbnailFetchedEventArgs.
    /// </summary>
    IDictionary<string, ImageSource> LiveSessionsThumbnailsDictionary { get; set; }
    IDictionary<string, ImageSource> LiveProjectsThumbnailsDictionary { get; set; }
    bool IsManageAccessEnabled { get; }
    bool IsWatermarkEnabled{ get; }
    string SelectedProject { get; set; }
    IDestinationProcessingSettings SelectedProcessRecipe { get; set; }
    IBriviVelLiveUserAnalytics BriviVelLiveUserAnalytics { get; set; }

    IAlbumCollection CreateNewAlbum();
    /// <summary>
    /// Here argParentUuid defaults to an empty string, whereas the session manager's
    /// CreateLiveSession defaults its parent to null.
    /// </summary>
    Task CreateLiveSession(ICollection argCollection, Action<CurrentQuota> argOnSuccess, Action  argOnError, Dictionary<string, string> argAnalyticsCustomHeader = null, string argParentUuid = "");
    Task StopLiveSession(string argLiveSessionUuid, Action  argOnError, Dictionary<string, string> argAnalyticsCustomHeader = null);
    Task ResumeLiveSession(CloudSession argLiveSession, string argProcessRecipe, Action  argOnSuccess, Action argOnError, Dictionary<string, string> argAnalyticsCustomHeader = null, bool triggeredByTheUser = false);
    /// <summary>
    /// The session and project list methods pass a CurrentQuota to their success callback. The
    /// child session list method needs a parent identifier and uses a plain Action. Each list
    /// method takes a flag for clearing entries loaded before.
    /// </summary>
    Task GetCloudSessionList(Action<CurrentQuota>? argOnSuccess, Action? argOnError, bool clearSessionsPast = false);
    Task GetCloudProjectsList(Action<CurrentQuota>? argOnSuccess, Action? argOnError, bool clearProjectsPast = false);
    Task GetChildSessionsList(string parentUuid, Action? argOnSuccess, Action? argOnError, bool clearSessionsPast = false);
    void ResetChildSessionsList();
    Task StopLiveProject(string argUuid, Action  argOnError, Dictionary<string, string> argAnalyticsCustomHeader = null);
    Task RetrieveCollectionStatus(ICollection argCollection, Action<CollectionStatusResponse> argOnSuccess, Action<CloudFetcherError> argOnError);
    Task RetrieveProjectStatus(ProjectType argProjectType, Action<ProjectStatusResponse> argOnSuccess, Action<CloudFetcherError> argOnError);
    /// <summary>
    /// OpenAccessManagement and GetLink each come in three overloads, taking a raw identifier with
    /// an optional extra path, a collection, or a project type.
    /// </summary>
    void OpenAccessManagement(string argUUID, string argAdditionalPath = "");
    void OpenAccessManagement(ICollection argCollection);
    void OpenAccessManagement(ProjectType argProjectType);
    /// <summary>
    /// Maps a session or a project to one of the four BriviVelLiveItemState values.
    /// </summary>
    BriviVelLiveItemState GetLiveSessionItemState(CloudSession argLiveSession);
    BriviVelLiveItemState GetLiveProjectItemState(CloudProject argLiveProject);
    void NavigateToUpgrade();
    void ResetManager();
    
    #region Events
    event EventHandler LiveSessionsListChanged;
    event EventHandler LiveProjectsListChanged;
    event EventHandler LiveChildSessionsListChanged;
    event EventHandler<LiveThumbnailFetchedEventArgs> LiveSessionsListThumbnailFetched;
    event EventHandler<LiveThumbnailFetchedEventArgs> LiveProjectsListThumbnailFetched;
    #endregion

    #region Pagination
    /// <summary>
    /// Continuation tokens for paged list fetches, one for each of the three lists.
    /// </summary>
    public string SessionListNextToken { get; }
    public string ProjectListNextToken { get; }
    public string ChildSessionListNextToken { get; }

    #endregion
    
    #region Core Methods
    IBriviVelLiveMessagePresenter MessagePresenter { get; }
    uint DefaultSessionDuration { get; }
    /// <summary>
    /// Builds the session manager for one collection from the collection, a process recipe and a
    /// string.
    /// </summary>
    Func<ICollection, IDestinationProcessingSettings, string, IBriviVelLiveSessionManager> SessionManagerFactory { get; }
    (bool, IBriviVelLiveCollection) InitializeStatusOfCollectionAndSubscribeToStatusChangedEvent(ICollection argCollection, EventHandler argEventToSubscribeTo);
    (bool, IBriviVelLiveCollection) InitializeStatusOfProjectAndSubscribeToStatusChangedEvent(ProjectType argProjectType, EventHandler argEventToSubscribeTo);
    Task StopLiveSessionFromCollection(ICollection argCollection, Action argOnError, Dictionary<string, string> argAnalyticsCustomHeader = null);
    Task StopLiveProjectFromProjectType(ProjectType argProjectType, Action argOnError, Dictionary<string, string> argAnalyticsCustomHeader = null);
    Task ResumeLiveSessionFromCollection(ICollection argCollection, Dictionary<string, string> argAnalyticsCustomHeader = null);
    bool CollectionIsSharable(ICollection argCollection);
    string GetLink(string argUUID, string argAdditionalPath = "");
    string GetLink(ICollection argCollection);
    string GetLink(ProjectType argProjectType);
    (int?, bool) GetProgressForSession(string argLiveSessionUUID);
    (int?, bool) GetProgressForProject(string argLiveProjectUUID);
    /// <summary>
    /// Takes the session identifier, whereas the session manager's own RetryUploadOfVariants takes
    /// no argument.
    /// </summary>
    void RetryUploadOfVariants(string argCloudSessionUUID);
    Task CreateLiveProject(ProjectType argType, Action argOnSuccess, Action argOnError, Dictionary<string, string> argAnalyticsCustomHeader);
    #endregion
}

/// <summary>
/// Returned by GetLiveSessionItemState and GetLiveProjectItemState; Active is explicitly 0 and
/// later members count up from it.
/// </summary>
public enum BriviVelLiveItemState
{
    Active = 0,
    Inactive,
    Resume,
    Resuming,
}

/// <summary>
/// Return type of DisplayFailedVariantsErrorDialog, with one member per user choice.
/// </summary>
public enum FailedVariantsErrorDialogResponse
{
    Retry = 0,
    Cancel,
    ShowErrorLog,
}

/// <summary>
/// Empty is 0, so a default-initialized value reads as Empty.
/// </summary>
public enum LiveSessionListStatus
{
    Empty = 0,
    Loading,
    NonEmpty,
    Error,
}

/// <summary>
/// The first overload takes the stream by ref, so the implementation may replace the caller's
/// MemoryStream. The second writes into the given stream using an explicit process recipe. Both
/// report their outcome as a bool.
/// </summary>
public interface IConvertVariantToBytesProcessor
{
    bool GetImageStream(IVariant v, int width, int height, ref MemoryStream strm, bool shouldApplyCurrentRecipe = false);
    bool GetImageStream(IVariant v, int width, int height, MemoryStream strm, IDestinationProcessingSettings argProcessRecipe);
}

/// <summary>
/// Handles the cloud session of one collection: creation, resume, deletion, upload progress and
/// retries of failed variants.
/// </summary>
public interface IBriviVelLiveSessionManager : IDisposable
{
    GARTARO.C1.ViewModels.ProxyProcessing.IProxyManager ProxyManager { get; set; }
    Func<GARTARO.C1.Core.IVariant, bool> IsImageEditable { get; set; }
    CloudSession LiveSession { get; }
    string StartTime { get; }
    string ExpiryTime { get; }
    bool IsResuming { get; }
    Task CreateLiveSession(string argResourceUuid, Action<CreateResponse> argOnSuccess, Action<CloudFetcherError> argOnError, 
        Dictionary<string, string> argAnalyticsCustomHeader = null, string argParentUuid = null, ProjectType? argParentType = null);
    /// <summary>
    /// OnResumeLiveSession and ResumeLiveSession share one signature, taking the resource
    /// identifier and the active cloud session identifier.
    /// </summary>
    Task OnResumeLiveSession(string argResourceUuid, string argActiveCloudSessionUUID, Action<CloudSession> argOnSuccess, Action<CloudFetcherError> argOnError, Dictionary<string, string> argAnalyticsCustomHeader = null);
    Task ResumeLiveSession(string argResourceUuid, string argActiveCloudSessionUUID, Action<CloudSession> argOnSuccess, Action<CloudFetcherError> argOnError, Dictionary<string, string> argAnalyticsCustomHeader = null);
    Task DeleteLiveSession(Action argOnSuccess, Action<CloudFetcherError> argOnError, string argCloudSessionUuid = "", Dictionary<string, string> argAnalyticsCustomHeader = null);
    ICollection Collection { get; }
    bool HasFailedVariants { get; }
    (int?, bool) GetProgress();
    void RetryUploadOfVariants();
    void SetupAfterSessionsCreated(CloudSession argCloudSession, Action<CloudFetcherError> argOnError, SignalR argSignalR);
}

public interface IBriviVelLiveAccessManagementPresenter
{
    public void OpenAccessManagementWebView(string argUUID, string argAdditionalPath, IBriviVelLiveMessagePresenter argMessagePresenter);
}

public interface IBriviVelLiveMessagePresenter
{
    void ThrottledDisplayBriviVelLiveErrorDialog(CloudFetcherError argFetcherError, string argTitle = null);
    bool DisplayRecipeNotFoundAlert();
    bool DisplayCollectionNoLongerExistsErrorDialog();
    bool DisplayUpgradeToShareAlert();
    void DisplaySessionAddedToProjectDialog(ProjectType argProjectType);
    FailedVariantsErrorDialogResponse DisplayFailedVariantsErrorDialog();
    (bool ConfirmStopSharing, bool ConfirmAddLiveToToolbar) DisplayAddLiveToolToToolbarDialog();
    bool DisplayStopSharingDialog();
}

/// <summary>
/// Lets callers choose whether an action runs on the main thread or on a background thread.
/// </summary>
public interface IBriviVelLiveDispatcher
{
    void ExecuteOnMainThread(Action argAction);
    void ExecuteOnBackgroundThread(Action argAction);
}

public interface IBriviVelLiveVariantUploader
{
    /// <summary>
    /// Both predicates are set-only, so callers can supply them but not read them back;
    /// ShoulCreateRequestPredicate takes a string and a uint.
    /// </summary>
    Func<EmitRequest, bool> ShouldSendRequestPredicate { set; }
    Func<string, uint, bool> ShoulCreateRequestPredicate { set; }
    /// <summary>
    /// Maps string keys to int values in a ConcurrentDictionary, which supports concurrent reads
    /// and writes.
    /// </summary>
    ConcurrentDictionary<string, int> FailedVariantUUIDs { get; }

    /// <summary>
    /// Each add, delete or update call names its target CloudSession explicitly.
    /// </summary>
    void Add(CloudSession argCloudSession, IVariant argVariant);
    void Delete(CloudSession argCloudSession, string argVariantUuid);
    void Update(CloudSession argCloudSession, IVariant argVariant);
    void UpdateRating(CloudSession argCloudSession, IVariant argVariant, string argSubscriberUuid);
    void UpdateColorTag(CloudSession argCloudSession, IVariant argVariant, string argSubscriberUuid);
    void Stop();
    /// <summary>
    /// Pairs with ReuploadAllVariantsInAbandonedQueue: check first, then re-send the queued
    /// variants to a given session.
    /// </summary>
    bool HasVariantsInAbandonedQueue();
    void ReuploadAllVariantsInAbandonedQueue(CloudSession argCloudSession);
    (int? progress, bool UploadFinished) GetProgress();
}

/// <summary>
/// Returns data as a protobuf ByteString together with the resized dimensions, which are reported
/// separately from the requested width and height.
/// </summary>
public interface IBriviVelLiveVariantConverter
{
    (ByteString data, Size resizedDimensions) ToData(IVariant argVariant, int argWidth, int argHeight, IDestinationProcessingSettings argProcessRecipe = null);
}

[SuppressMessage("ReSharper", "UnusedMemberInSuper.Global", Justification = "The app setting we're using for this is used in an extension")]
public interface IBriviVelLiveAppSettingsBridge
{
    string BriviVelLiveRecipeName { get; set; }
    bool WarnWhenLiveNotPartOfToolbar { get; set; }
    bool BriviVelLiveAutoResumeEnabled { get; set; }
}

public interface IBriviVelLiveAutoResumeManager : IDisposable
{
    void ResumeAllSessionsForDocument();
    /// <summary>
    /// ResumeSession and GetAvailableFeatures are settable delegates, so the owner supplies how a
    /// session is resumed, given the session and success and error callbacks, and how quota is
    /// received.
    /// </summary>
    Action<CloudSession, Action, Action> ResumeSession { get; set; }

    Action<CurrentQuota> GetAvailableFeatures { get; set; }

    bool AutoResumeProcessHasErrors { get; set; }
}

public interface IBriviVelLiveUserAnalytics
{
    void TrackUpgradeLinkClickedFromBanner();
    void TrackUpgradeLinkClickedFromDialog();
    void TrackAddingLiveToToolbarDialogShown();
    void TrackAddingLiveToToolbarConfirmed();
    void TrackSessionSentToLiveFailedOpenLog();
    void TrackSessionSentToLiveFailedRetry();
    void TrackSessionSentToLiveFailedClose();
}

public interface IDebounceDispatcher
{ 
    /// <summary>
    /// Takes the interval, the action and an optional parameter that is handed to the action as
    /// object.
    /// </summary>
    void Debounce(TimeSpan argInterval, Action<object> argAction, object argParam = null);
}
