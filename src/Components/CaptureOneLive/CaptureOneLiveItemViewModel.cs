/*
 * View model base for one shared item in a live-sharing list. It turns thumbnail, progress and
 * warning state into bindable properties, and each setter re-raises the visibility flags that are
 * computed from it. Derived classes supply identity, names, progress handling, the button text and
 * the sharing actions. The popup manager decides whether access management is enabled, opens it
 * and builds links from Uuid and AdditionalPath. Work that must touch the UI goes through the
 * dispatcher's ExecuteOnMainThread.
 */
using GARTARO.C1.Core.Messaging.ModelMessages;
using GARTARO.C1.Framework;
using GARTARO.C1.Framework.Messaging;
using GARTARO.C1.Localization;
using GARTARO.C1.ViewModels.MVVM.Commands;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using GARTARO.C1.ViewModels.Components.BriviVelLive;

namespace GARTARO.C1.ViewModels.Components.CaptureOneLive
{
    public abstract partial class CaptureOneLiveItemViewModel : ViewModelBase, IHandleMessage<COLiveProgressUpdatedMessage>, IIdentifiable
    {
        protected readonly IBriviVelLivePopupManager m_captureOneLivePopupManager;
        protected readonly IMessageBus m_messageBus;
        protected Action<string, string> m_openAccessManagement; 
        protected BriviVelLiveItemState m_liveSessionState;
        protected Func<bool> m_displayStopSharingWarning;
        /// <summary>
        /// Starts as the stop label; after that, only UpdateStopResumeButtonContent in derived
        /// classes changes it, through the protected setter.
        /// </summary>
        protected string m_stopResumeButtonContent = Localize.STOP_BUTTON_CAPTUREONE_LIVE_TOOL;
        protected ImageSource m_thumbnailBitmap;
        protected bool m_isThumbnailLoaded;
        private bool m_isWarningIconVisible;
        /// <summary>
        /// Null means no known progress; the Progress setter stores only values from 0 to 100.
        /// </summary>
        private int? m_progress;
        protected bool m_isStopResumeButtonEnabled;
        protected bool m_isManageAccessButtonEnabled;

        /// <summary>
        /// The constructor assigns this first, because the LiveSessionState setter it calls later
        /// queues work on this dispatcher.
        /// </summary>
        protected readonly IBriviVelLiveDispatcher m_captureOneLiveDispatcher;

        protected Dictionary<string, string> m_analyticsCustomHeader; 

        /// <summary>
        /// A fresh Guid for each instance, separate from the Uuid that derived classes supply.
        /// </summary>
        public Guid Id { get; } = Guid.NewGuid();
        public abstract string Uuid { get; }
        public abstract string DocumentName { get; }
        public abstract string CollectionName { get; }
        public abstract string ExpiresAt { get; }

        public string StopResumeButtonContent
        {
            get { return m_stopResumeButtonContent; }
            protected set { NotifyIfValueChanged(value, ref m_stopResumeButtonContent); }
        }

        public BriviVelLiveItemState LiveSessionState
        {
            get { return m_liveSessionState; }
            protected set
            {
                UpdateIfValueChanged(value, ref m_liveSessionState);
                // This runs on every assignment, even when the state is unchanged, so the button
                // text is always recomputed on the main thread.
                m_captureOneLiveDispatcher.ExecuteOnMainThread(() => UpdateStopResumeButtonContent());
            }
        }

        public ImageSource ThumbnailBitmap
        {
            get { return m_thumbnailBitmap; }
            set { NotifyIfValueChanged(value, ref m_thumbnailBitmap); }
        }

        public bool IsThumbnailLoaded
        {
            get { return m_isThumbnailLoaded; }
            set
            {
                // NotifyIfValueChanged returns true only on a real change, so the dependent
                // spinner flag is raised only then.
                if (NotifyIfValueChanged(value, ref m_isThumbnailLoaded))
                {
                    OnPropertyChanged(nameof(IsThumbnailSpinnerVisible));
                }
            }
        }

        /// <summary>
        /// The overlay depends only on progress and warning, so the thumbnail setter does not raise
        /// it.
        /// </summary>
        public bool IsOverlayVisible => IsProgressPieVisible || IsWarningIconVisible;

        /// <summary>
        /// The progress pie is shown while a progress value is known.
        /// </summary>
        public bool IsProgressPieVisible => Progress != null;

        public bool IsWarningIconVisible
        {
            get { return m_isWarningIconVisible; }
            set
            {
                if (NotifyIfValueChanged(value, ref m_isWarningIconVisible))
                {
                    OnPropertyChanged(nameof(IsOverlayVisible));
                    OnPropertyChanged(nameof(IsThumbnailSpinnerVisible));
                }
            }
        }

        /// <summary>
        /// Shown only when nothing else covers the thumbnail: not loaded, no progress and no
        /// warning gives true, and any one of those being present gives false.
        /// </summary>
        public bool IsThumbnailSpinnerVisible => !IsThumbnailLoaded && !IsProgressPieVisible && !IsWarningIconVisible;

        public int? Progress
        {
            get { return m_progress; }
            set
            {
                // Out-of-range values become null, which hides the pie: 150 or -1 become null,
                // while 42 is kept. Null stays null, because lifted comparisons with null are
                // false.
                value = value < 0 || value > 100 ? null : value;
                // Four derived properties read Progress, so each must be re-raised when it
                // changes.
                if (NotifyIfValueChanged(value, ref m_progress))
                {
                    OnPropertyChanged(nameof(ProgressPercentage));
                    OnPropertyChanged(nameof(IsProgressPieVisible));
                    OnPropertyChanged(nameof(IsThumbnailSpinnerVisible));
                    OnPropertyChanged(nameof(IsOverlayVisible));
                }
            }
        }

        public string ProgressPercentage
        {
            // For example, 42 gives "42%" and null gives an empty string.
            get { return Progress != null ? Progress + "%" : string.Empty; }
        }

        public virtual bool HasChildren
        {
            get { return false; }
        }

        public bool IsStopResumeButtonEnabled
        {
            get { return m_isStopResumeButtonEnabled; }
            protected set { NotifyIfValueChanged(value, ref m_isStopResumeButtonEnabled); }
        }

        public bool IsManageAccessButtonEnabled
        {
            get { return m_isManageAccessButtonEnabled; }
            protected set { NotifyIfValueChanged(value, ref m_isManageAccessButtonEnabled); }
        }

        /// <summary>
        /// Collection name and document name separated by dash, "-".
        /// If collection name is null/empty, name will be document name only.
        /// </summary>
        public string Name => string.Join(" - ", new[] { CollectionName, DocumentName }.Where(value => !string.IsNullOrEmpty(value)));

        /// <summary>
        /// An empty extra path by default; it is passed with Uuid to both link building and access
        /// management.
        /// </summary>
        public virtual string AdditionalPath => "";

        public virtual string ManageAccessTooltip
        {
            get
            {
                // When access management is disabled, the tooltip shows an upgrade prompt instead.
                return IsManageAccessButtonEnabled
                    ? Localize.MANAGE_ACCESS_CAPTUREONE_LIVE_TOOL
                    : Localize.UPGRADE_TO_USE_ACCESS_MANAGEMENT_TOOLTIP;
            }
        }

        public bool IsManageAccessButtonVisible => true;

        public ICommand CopyLinkCommand { get; }
        public ICommand StopResumeSharingCommand { get; }
        public ICommand ManageAccessCommand { get; }
        public ICommand LoadChildSessionsCommand { get; }
        public ICommand ErrorIconCommand { get; }

        public CaptureOneLiveItemViewModel(
            IBriviVelLivePopupManager argCaptureOneLivePopupManager,
            IMessageBus argMessageBus,
            Func<bool> argDisplayStopSharingWarning,
            BriviVelLiveItemState argState,
            IBriviVelLiveDispatcher argCaptureOneLiveDispatcher,
            Dictionary<string, string> argAnalyticsCustomHeader = null)
        {
            m_captureOneLiveDispatcher = argCaptureOneLiveDispatcher;

            m_captureOneLivePopupManager = argCaptureOneLivePopupManager;
            m_messageBus = argMessageBus;
            m_displayStopSharingWarning = argDisplayStopSharingWarning;

            // Read once here, so later changes in the popup manager are not reflected.
            IsManageAccessButtonEnabled = m_captureOneLivePopupManager.IsManageAccessEnabled;

            // The item starts unloaded, so the spinner shows until a thumbnail is marked loaded or
            // progress or a warning appears.
            IsThumbnailLoaded = false;
            LiveSessionState = argState;

            // Each command is created with true, so every one is always executable.
            CopyLinkCommand = new SimpleCommand(CopyLink, true);
            StopResumeSharingCommand = new SimpleCommand(StopResumeSharing, true);
            ManageAccessCommand = new SimpleCommand(ManageAccess, true);
            LoadChildSessionsCommand = new SimpleCommand(LoadChildSessions, true);
            ErrorIconCommand = new SimpleCommand(ErrorIconAction, true);
            // Stored as a delegate so that ManageAccess invokes the popup manager's method through
            // it.
            m_openAccessManagement = m_captureOneLivePopupManager.OpenAccessManagement;
            m_analyticsCustomHeader = argAnalyticsCustomHeader;
        }

        protected void ManageAccess(object parameter)
        {
            // Uuid and AdditionalPath are read when the dispatched action runs, not when the
            // command fires.
            m_captureOneLiveDispatcher.ExecuteOnMainThread(() =>
            {
                m_openAccessManagement(Uuid, AdditionalPath);
            });
        }

        protected void CopyLink(object parameter)
        {
            try
            {
                Clipboard.SetText(m_captureOneLivePopupManager.GetLink(Uuid, AdditionalPath));
            }
            catch
            {
                // Ignore if cannot access clipboard
            }
        }

        protected abstract void InitialiseProgress();
        protected abstract void LoadChildSessions(object parameter);
        internal abstract void StopResumeSharing(object parameter);
        protected abstract void ErrorIconAction(object parameter);
        /// <summary>
        /// Called through the dispatcher after each LiveSessionState assignment, including the one
        /// made in the constructor.
        /// </summary>
        protected abstract void UpdateStopResumeButtonContent();
        /// <summary>
        /// Progress values that derived handlers assign pass through the Progress setter's 0 to 100
        /// normalization.
        /// </summary>
        public abstract void Handle(COLiveProgressUpdatedMessage argMessage);
    }
}
