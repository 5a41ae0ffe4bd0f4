/*
 * View model for one shared cloud project row, built around a CloudProject and a popup manager
 * that supplies progress and performs remote actions. The constructor reads the manage-access flag
 * and current progress, then subscribes to progress messages with the project's Uuid. Each message
 * triggers a fresh progress query. Stop runs on a background thread through the dispatcher, and
 * the button is restored on the main thread only on error.
 */
using System;
using System.Collections.Generic;
using CaptureOne.Cloud;
using GARTARO.C1.Core.Messaging.ModelMessages;
using GARTARO.C1.Framework.Messaging;
using GARTARO.C1.Localization;
using GARTARO.C1.ViewModels.Components.BriviVelLive;

namespace GARTARO.C1.ViewModels.Components.CaptureOneLive
{
    public class CaptureOneLiveProjectItemViewModel : CaptureOneLiveItemViewModel
    {
        private readonly CloudProject m_liveProject;
        private string m_recipeNameTooltip;
        private readonly Action m_loadChildSessionView;

        public CloudProject LiveProject => m_liveProject;

        public override bool HasChildren => true;
        public override string DocumentName => LiveProject.DocumentName;
        public override string CollectionName => LiveProject.DisplayName;
        public override string ExpiresAt
        {
            get
            {
                // A null or unparseable expiry string gives an empty label. Otherwise the weekday
                // name, short date and short time, formatted in the current culture, fill the
                // localized template.
                if (DateTime.TryParse(m_liveProject.ExpiresAt, out var expiresAt))
                {
                    return string.Format(Localize.EXPIRYTIME_CAPTUREONE_LIVE_TOOL, $"{expiresAt.DayOfWeek} {expiresAt.ToShortDateString()} {expiresAt.ToShortTimeString()}");
                }
                return string.Empty;
            }
        }
        public override string ManageAccessTooltip => Localize.MANAGE_ACCESS_CAPTUREONE_LIVE_TOOL;
        public string RecipeNameTooltip
        {
            get => m_recipeNameTooltip;
            private set => NotifyIfValueChanged(value, ref m_recipeNameTooltip, "RecipeNameTooltip");
        }
        public override string Uuid => LiveProject.Uuid;
        public override string AdditionalPath => $"project/";


        public CaptureOneLiveProjectItemViewModel(CloudProject argCloudProject, IBriviVelLivePopupManager argCaptureOneLivePopupManager, IMessageBus argMessageBus, Func<bool> argDisplayStopSharingWarning, Action argLoadChildSessionView, BriviVelLiveItemState argState, IBriviVelLiveDispatcher argCaptureOneLiveDispatcher, Dictionary<string, string> argAnalyticsCustomHeader = null)
            : base(argCaptureOneLivePopupManager, argMessageBus, argDisplayStopSharingWarning, argState, argCaptureOneLiveDispatcher, argAnalyticsCustomHeader)
        {
            m_liveProject = argCloudProject;
            m_displayStopSharingWarning = argDisplayStopSharingWarning;
            m_loadChildSessionView = argLoadChildSessionView;

            // Copied once at construction, so a later change in the popup manager is not reflected
            // here.
            IsManageAccessButtonEnabled = m_captureOneLivePopupManager.IsManageAccessEnabled;
            // Progress is loaded before subscribing, so the row has a value even if no message
            // ever arrives.
            InitialiseProgress();

            m_messageBus.Subscribe<COLiveProgressUpdatedMessage, string>(this, Uuid);
        }

        protected override void InitialiseProgress()
        {
            var (progress, hasAbandonedVariants) = m_captureOneLivePopupManager.GetProgressForProject(Uuid);
            Progress = progress;
            // The warning icon shows only when abandoned variants exist and the progress pie is
            // hidden. IsProgressPieVisible is read after Progress has been assigned.
            IsWarningIconVisible = hasAbandonedVariants && !IsProgressPieVisible;
        }

        internal override void StopResumeSharing(object a)
        {
            Action onError = () =>
            {
                m_captureOneLiveDispatcher.ExecuteOnMainThread(() =>
                {
                    IsStopResumeButtonEnabled = true;
                });
            };

            // The button stays disabled while the warning is open and while the stop request runs.
            // Only a declined warning or the error callback enables it again.
            IsStopResumeButtonEnabled = false;

            if (m_displayStopSharingWarning.Invoke())
            {
                m_captureOneLiveDispatcher.ExecuteOnBackgroundThread(() =>
                {
                    m_captureOneLivePopupManager.StopLiveProject(Uuid, onError, m_analyticsCustomHeader);
                });

                return;
            }
            IsStopResumeButtonEnabled = true;
        }

        /// <summary>
        /// Projects only offer Stop, so the label and enabled state are the same in every state.
        /// </summary>
        protected override void UpdateStopResumeButtonContent()
        {
            StopResumeButtonContent = Localize.STOP_BUTTON_CAPTUREONE_LIVE_TOOL;
            IsStopResumeButtonEnabled = true;
        }

        protected override void LoadChildSessions(object a)
        {
            m_captureOneLivePopupManager.SelectedProject = Uuid;
            m_loadChildSessionView();
            // The list is requested with empty success and error callbacks and false as the last
            // argument.
            m_captureOneLiveDispatcher.ExecuteOnBackgroundThread(() => { m_captureOneLivePopupManager?.GetChildSessionsList(Uuid, () => { }, () => { }, false); });
        }

        protected override void ErrorIconAction(object a)
        {
            // The error icon on a project opens its child sessions rather than a dialog.
            LoadChildSessions(null);
        }

        public override void Handle(COLiveProgressUpdatedMessage argMessage)
        {
            // The message's own fields are ignored, and the project's progress is queried again
            // from the popup manager.
            var (progress, hasAbandonedVariants) = m_captureOneLivePopupManager.GetProgressForProject(Uuid);
            Progress = progress;
            IsWarningIconVisible = hasAbandonedVariants && !IsProgressPieVisible;
        }
    }
}
