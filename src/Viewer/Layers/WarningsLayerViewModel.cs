/*
 * Builds the comma-separated warning text shown over the image viewer and decides whether its box
 * is visible. Through weak PropertyChangedEventManager handlers it listens to the bound view, that
 * view's current core image, the proofing setting and the processing engine presenter, and each
 * relevant change recomputes the text in UpdateWarningMessage. The setters of View,
 * IsPreparingAIMask and IsResolutionTooLow also recompute it. The box is visible only when
 * MayShowWarnings is set and the text is not blank.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using GARTARO.C1.Core.Sync.Interfaces;
using GARTARO.C1.Framework.Settings;
using GARTARO.ModelCoreWrapper;
using System.ComponentModel;
using System.Windows;
using GARTARO.C1.Core;
using GARTARO.C1.Localization;
using GARTARO.C1.ViewModels.Presenters;
using GARTARO.C1.ViewModels.Viewer.Layers.Warnings;
using GARTARO.C1.Core.ModelEntities;
using GARTARO.ResharperAnnotations;

namespace GARTARO.C1.ViewModels.Viewer.Layers
{
    public class WarningsLayerViewModel : INotifyPropertyChanged
    {
        private readonly ISettingsProvider<bool> m_isProofingRecipeSettings;
        private readonly IPrimaryVariantPropertyPresenter<CoProcessingEngine> m_processEnginePresenter;
        private IVariantGridView? m_view;
        private readonly Func<CoProcessingEngine, bool> m_isEngineUpgradeNeeded;
        private bool m_isPreparingAiMask;
        private bool m_isResolutionTooLow;
        private ICoreImage? m_image;
        private string m_warningMessage = string.Empty;
        private bool m_mayShowWarnings;

        public event PropertyChangedEventHandler? PropertyChanged;
     
        public bool IsPreparingAIMask
        {
            get => m_isPreparingAiMask;
            // Recomputes on every set, even for an unchanged value; PropertyChanged fires only if
            // the resulting text differs.
            set
            {
                m_isPreparingAiMask = value;
                UpdateWarningMessage();
            }
        }

        public bool IsResolutionTooLow
        {
            get => m_isResolutionTooLow;
            set
            {
                m_isResolutionTooLow = value;
                UpdateWarningMessage();
            }
        }
        
        public IVariantGridView? View
        {
            get => m_view;
            set
            {
                // The old view is unsubscribed first so only the current view triggers updates;
                // string.Empty listens to every property name.
                if (m_view != null)
                {
                    PropertyChangedEventManager.RemoveHandler(m_view, OnViewPropertyChanged, string.Empty);
                }

                m_view = value;
                
                if (m_view != null)
                {
                    PropertyChangedEventManager.AddHandler(m_view, OnViewPropertyChanged, string.Empty);
                }

                // Rebinding the image also moves the IsFileAvailable subscription to the new
                // view's variant image, or drops it when there is none.
                Image = m_view?.Variant?.CoreImage;
                OnPropertyChanged();
                UpdateWarningMessage();
            }
        }

        private void OnViewPropertyChanged(object? argSender, PropertyChangedEventArgs? argE)
        {
            switch (argE?.PropertyName)
            {
                // A new variant can bring a different core image and engine, so the image is
                // rebound before recomputing.
                case nameof(IVariantGridView.Variant):
                    Image = View?.Variant?.CoreImage;
                    UpdateWarningMessage();
                    break;
                case nameof(IVariantGridView.VariantGridItemMode):
                    UpdateWarningMessage();
                    break;
            }
        }

        private ICoreImage? Image
        {
            get => m_image;
            set
            {
                // Setting the same image returns early, leaving the subscription and message
                // untouched.
                if (m_image == value)
                {
                    return;
                }

                if (m_image != null)
                {
                    PropertyChangedEventManager.RemoveHandler(m_image, ImageOnOfflinePropertyChanged,
                        "IsFileAvailable");
                }
                
                m_image = value;
                if (m_image != null)
                {
                    PropertyChangedEventManager.AddHandler(m_image, ImageOnOfflinePropertyChanged, "IsFileAvailable");
                }

                UpdateWarningMessage();
            }
        }

        private void ImageOnOfflinePropertyChanged(object? argSender, PropertyChangedEventArgs? argPropertyChangedEventArgs)
        {
            UpdateWarningMessage();
        }

        /// <summary>
        /// Hidden rather than Collapsed, so the box keeps its layout space while empty.
        /// </summary>
        public Visibility WarningBoxVisiblity => MayShowWarnings && !string.IsNullOrWhiteSpace(WarningMessage) ? Visibility.Visible : Visibility.Hidden;

        public string WarningMessage
        {
            get => m_warningMessage;
            private set
            {
                // The same text raises nothing; a change raises both WarningMessage and
                // WarningBoxVisiblity, which depends on it.
                if (m_warningMessage == value)
                {
                    return;
                }

                m_warningMessage = value;
                OnPropertyChanged();
                OnPropertyChanged(nameof(WarningBoxVisiblity));
            }
        }

        public bool MayShowWarnings
        {
            get => m_mayShowWarnings;
            set
            {
                // Raises both notifications on every set, since the visibility depends on this
                // flag.
                m_mayShowWarnings = value;
                OnPropertyChanged();
                OnPropertyChanged(nameof(WarningBoxVisiblity));
            }
        }

        public WarningsLayerViewModel(ISettingsProvider<bool> argIsProofingRecipeSettings,
            Func<CoProcessingEngine, bool> argIsEngineUpgradeNeeded,
            IPrimaryVariantPropertyPresenter<CoProcessingEngine> argProcessEnginePresenter)
        {
            m_isProofingRecipeSettings = argIsProofingRecipeSettings;
            m_isEngineUpgradeNeeded = argIsEngineUpgradeNeeded;
            // Subscribing by property name means only changes of Value on the setting and on the
            // presenter trigger a recompute.
            PropertyChangedEventManager.AddHandler(m_isProofingRecipeSettings,
                delegate { UpdateWarningMessage(); }, nameof(m_isProofingRecipeSettings.Value));
            m_processEnginePresenter = argProcessEnginePresenter;
            PropertyChangedEventManager.AddHandler(m_processEnginePresenter, ProcessEnginePresenter_PropertyChanged,
                nameof(m_processEnginePresenter.Value));
            // Computes the initial text before any view is set.
            UpdateWarningMessage();
        }

        private void ProcessEnginePresenter_PropertyChanged(object? argSender, PropertyChangedEventArgs? argE)
        {
            UpdateWarningMessage();
        }

        private void UpdateWarningMessage()
        {
            var warnings = new List<string>();

            // An engine needing an upgrade produces that warning alone; every other warning is
            // skipped.
            if (View?.Variant?.ProcessingEngine is { } processingEngine &&
                m_isEngineUpgradeNeeded(processingEngine))
            {
                warnings.Add(Localize.LEGACY_ENGINE_UPGRADE_VARIANT_OVERLAY);
            }
            else
            {
                // The offline warning needs an image and a view whose document reports that image
                // offline, and is left out when the image has only a preview.
                if (Image is not null &&
                    View is {} view &&
                    ((ICoreImageAvailabilityChecker)view.Document)?.IsImageOffline(Image) == true &&
                    !((ICloudSyncCoreImage)Image).HasOnlyPreview
                   )
                {
                    warnings.Add(I18N.OFFLINE_VIEWER_TEXT);
                }

                if (m_isProofingRecipeSettings.Value)
                {
                    warnings.Add(I18N.PROOFING);
                }

                if (IsPreparingAIMask)
                {
                    warnings.Add(Localize.PREPARING_AI_MASK_MESSAGE);
                }

                if (IsResolutionTooLow)
                {
                    warnings.Add(Localize.AI_MASK_NOT_AVAILABLE_MESSAGE);
                }
            }

            // Example: proofing on and an AI mask preparing give the proofing text, a comma and a
            // space, then the preparing text; no warnings give an empty string, which hides the
            // box.
            WarningMessage = string.Join(", ", warnings);
        }

        /// <summary>
        /// CallerMemberName supplies the calling property's name when none is passed.
        /// </summary>
        [NotifyPropertyChangedInvocator]
        protected virtual void OnPropertyChanged([CallerMemberName] string? argPropertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(argPropertyName));
        }
    }
}
