/*
 * View model for one shared cloud session row, built around a CloudSession. Unlike a project row,
 * it can be resumed and shows a recipe tooltip. It takes progress straight from each progress
 * message it receives after subscribing with its Uuid. Stop and resume requests run on a
 * background thread through the dispatcher, and their error callback restores the label and button
 * on the main thread.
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
    public class CaptureOneLiveSessionItemViewModel : CaptureOneLiveItemViewModel
    {
        private readonly CloudSession m_liveSession;
        private readonly Action<string> m_displayFailedVariantsErrorDialog;
        private string m_recipeNameTooltip;

        public CloudSession LiveSession => m_liveSession;
        public override string DocumentName => m_liveSession.DocumentName;
        public override string CollectionName => m_liveSession.DisplayName;
        public override string ExpiresAt
        {
            get
            {
                if (DateTime.TryParse(m_liveSession.ExpiresAt, out var expiresAt))
                {
                    return string.Format(Localize.EXPIRYTIME_CAPTUREONE_LIVE_TOOL, $"{expiresAt.DayOfWeek} {expiresAt.ToShortDateString()} {expiresAt.ToShortTimeString()}");
                }
                return string.Empty;
            }
        }
        public override string ManageAccessTooltip
        {
            get
            {
                // When manage access is disabled, the tooltip asks the user to upgrade instead of
                // describing the action.
                if (!IsManageAccessButtonEnabled)
                {
                    return Localize.UPGRADE_TO_USE_ACCESS_MANAGEMENT_TOOLTIP;
                }
                return Localize.MANAGE_ACCESS_CAPTUREONE_LIVE_TOOL;
            }
        }
        public string RecipeNameTooltip
        {
            get => m_recipeNameTooltip;
            private set => NotifyIfValueChanged(value, ref m_recipeNameTooltip, "RecipeNameTooltip");
        }
        public override string Uuid => m_liveSession.Uuid;

        public CaptureOneLiveSessionItemViewModel(CloudSession argCloudSession, IBriviVelLivePopupManager argCaptureOneLivePopupManager, IMessageBus argMessageBus, Func<bool> argDisplayStopSharingWarning, Action<string> argDisplayFailedVariantsErrorDialog, BriviVelLiveItemState argState, IBriviVelLiveDispatcher argCaptureOneLiveDispatcher, Dictionary<string, string> argAnalyticsCustomHeader = null)
            : base(argCaptureOneLivePopupManager, argMessageBus, argDisplayStopSharingWarning, argState, argCaptureOneLiveDispatcher, argAnalyticsCustomHeader)
        {
            m_liveSession = argCloudSession;
            m_displayFailedVariantsErrorDialog = argDisplayFailedVariantsErrorDialog;
            
            // A null or empty recipe name shows the localized "none" text. The tooltip is the row
            // Name, a line break, then the formatted recipe line.
            var recipeName = string.IsNullOrEmpty(argCloudSession.ProcessRecipeName) ? Localize.NONE_RECIPE_MENU_ITEM_CAPTUREONE_LIVE_TOOL : argCloudSession.ProcessRecipeName;
            var recipeTooltip = string.Format(Localize.RECIPE_TOOLTIP_CAPTUREONE_LIVE_TOOL, recipeName);
            // Assigned to the field directly, so no change notification fires during construction.
            m_recipeNameTooltip = string.Join(Environment.NewLine, Name, recipeTooltip);
            InitialiseProgress();

            m_messageBus.Subscribe<COLiveProgressUpdatedMessage, string>(this, Uuid);
        }

        protected override void InitialiseProgress()
        {
            var (progress, hasAbandonedVariants) = m_captureOneLivePopupManager.GetProgressForSession(m_liveSession.Uuid);
            Progress = progress;
            // Uses the same visibility rule as Handle: abandoned variants show the warning only
            // while the pie is hidden.
            IsWarningIconVisible = hasAbandonedVariants && !IsProgressPieVisible;
        }

        protected override void ErrorIconAction(object a)
        {
            // Passes this session's Uuid to the injected dialog callback.
            m_displayFailedVariantsErrorDialog(m_liveSession.Uuid);
        }

        internal override void StopResumeSharing(object a)
        {
            // On failure, the label and enabled state are both recomputed from the current state
            // on the main thread, not just re-enabled.
            Action onError = () =>
            {
                m_captureOneLiveDispatcher.ExecuteOnMainThread(() =>
                {
                    UpdateStopResumeButtonContent();
                    IsStopResumeButtonEnabled = true;
                });
            };

            // Disabled before any branch. After a confirmed stop or a started resume, nothing in
            // this method enables it again, so on success it stays disabled until
            // UpdateStopResumeButtonContent runs.
            IsStopResumeButtonEnabled = false;

            // Active and Inactive both show a Stop button, so both go through the stop warning. Any
            // other state than Resume, Resuming included, leaves the button disabled.
            switch (m_liveSessionState)
            {
                case BriviVelLiveItemState.Active:
                case BriviVelLiveItemState.Inactive:
                    {
                        if (m_displayStopSharingWarning.Invoke())
                        {
                            m_captureOneLiveDispatcher.ExecuteOnBackgroundThread(() =>
                            {
                                m_captureOneLivePopupManager.StopLiveSession(m_liveSession.Uuid, onError, m_analyticsCustomHeader);
                            });

                            return;
                        }

                        // Declining the warning re-enables the button with its current label.
                        IsStopResumeButtonEnabled = true;
                        break;
                    }
                case BriviVelLiveItemState.Resume:
                    {
                        m_captureOneLiveDispatcher.ExecuteOnBackgroundThread(() =>
                        {
                            // The session resumes with the recipe name it already carries, and the
                            // success callback does nothing.
                            m_captureOneLivePopupManager.ResumeLiveSession(m_liveSession, m_liveSession.ProcessRecipeName, argOnSuccess: () => { }, onError, m_analyticsCustomHeader);
                        });
                        break;
                    }
                default:
                    {
                        break;
                    }
            }
        }

        protected override void UpdateStopResumeButtonContent()
        {
            // Active or Inactive give an enabled Stop. Resuming gives a disabled Resume, so a
            // second request cannot be started. Resume and any other state give an enabled Resume.
            switch (m_liveSessionState)
            {
                case BriviVelLiveItemState.Active:
                case BriviVelLiveItemState.Inactive:
                    {
                        StopResumeButtonContent = Localize.STOP_BUTTON_CAPTUREONE_LIVE_TOOL;
                        IsStopResumeButtonEnabled = true;
                        break;
                    }
                case BriviVelLiveItemState.Resuming:
                    {
                        StopResumeButtonContent = Localize.RESUME_BUTTON_CAPTUREONE_LIVE_TOOL;
                        IsStopResumeButtonEnabled = false;
                        break;
                    }
                case BriviVelLiveItemState.Resume:
                default:
                    {
                        StopResumeButtonContent = Localize.RESUME_BUTTON_CAPTUREONE_LIVE_TOOL;
                        IsStopResumeButtonEnabled = true;
                        break;
                    }
            }
        }

        public override void Handle(COLiveProgressUpdatedMessage argMessage)
        {
            // Values come straight from the message rather than from a fresh query. Progress is
            // set before the pie visibility is read.
            Progress = argMessage.Progress;
            IsWarningIconVisible = argMessage.HasAbandonedVariants && !IsProgressPieVisible;
        }

        /// <summary>
        /// Opening a session row performs no action.
        /// </summary>
        protected override void LoadChildSessions(object a)
        {
        }
    }
}
