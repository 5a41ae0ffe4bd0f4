/*
 * Presents the sharpening and crop settings of one export destination to the UI, and writes user
 * edits straight back into that settings object. A settings object assigned through
 * SelectedDestination becomes the store behind every editable property. Its PropertyChanged events
 * are re-raised under this view model's own property names. Changes to the sharpening mode also
 * recompute three visibility flags for the slider groups. The crop-to-path option exists only when
 * the constructor is told Photoshop export is possible, and ShowPsdOptions later enables or
 * disables it.
 */
using System;
using System.ComponentModel;
using System.Windows.Input;

using GARTARO.C1.Core.DestinationProcessing;
using GARTARO.C1.Framework;
using GARTARO.C1.Framework.TestFrameworkServiceLocator;
using GARTARO.C1.Localization;
using GARTARO.C1.ViewModels.Collections;
using GARTARO.C1.ViewModels.MVVM.Commands;
using GARTARO.C1.ViewModels.Presenters;
using GARTARO.C1.ViewModels.Tools.Export.DefaultExportSettings;
using GARTARO.ModelCoreWrapper;

namespace GARTARO.C1.ViewModels.Tools.Export
{
    [TestFrameworkServiceLocatable]
    public class ExportAdjustmentsViewModel : ToolContentViewModelBase
    {
        #region Private Data

        /// <summary>
        /// Tolerance for the float setters below: a new value is written only if it differs from
        /// the stored one by at least 0.000001. For a stored 0.5, a new 0.6 differs by 0.1 and is
        /// written, while a difference below the tolerance is dropped without a notification.
        /// </summary>
        private const float c_minRequiredChange = 0.000001f;
        /// <summary>
        /// Source of the values the three reset commands restore, built once per instance from the
        /// global capabilities.
        /// </summary>
        private readonly IAdjustmentsProcessingSettings DefaultSettings = new DestinationProcessingSettings(GlobalCapabilities.Instance);
        /// <summary>
        /// Shared fallback used when SelectedDestination is given null, so the backing field below
        /// is never null.
        /// </summary>
        private static readonly IAdjustmentsProcessingSettings s_fallbackSettings = DefaultAdjustmentsProcessingSettings.Default;
        /// <summary>
        /// The crop-to-path list entry, kept so ShowPsdOptions can toggle it; it stays null when
        /// the constructor gets no Photoshop capability.
        /// </summary>
        private readonly TextValuePairExtended<CropExportMethod> m_cropMode_CropToPath;

        /// <summary>
        /// Starts at the fallback so the first SelectedDestination assignment can unsubscribe from
        /// the old object without a null check.
        /// </summary>
        private IAdjustmentsProcessingSettings m_selectedDestination = s_fallbackSettings;

        private bool m_isSlidersVisible;
        private bool m_isRadiusSliderVisible;
        private bool m_isViewDistVisible;
        private bool m_showPsdOptions;

        #region Property Presenters

        public IPrimaryVariantPropertyPresenter<float> UnsharpMaskAmountPropertyPresenter { get; private set; }
        public IPrimaryVariantPropertyPresenter<float> UnsharpMaskRadiusPropertyPresenter { get; private set; }
        public IPrimaryVariantPropertyPresenter<float> UnsharpMaskThresholdPropertyPresenter { get; private set; }

        #endregion Property Presenters

        #endregion

        #region Constructors

        public ExportAdjustmentsViewModel(bool argHasPhotoshopExportCapability, IPrimaryVariantPropertyPresenter<float> argUnsharpMaskAmountPropertyPresenter, IPrimaryVariantPropertyPresenter<float> argUnsharpMaskRadiusPropertyPresenter, IPrimaryVariantPropertyPresenter<float> argUnsharpMaskThresholdPropertyPresenter)
        {
            UnsharpMaskAmountPropertyPresenter = argUnsharpMaskAmountPropertyPresenter;
            UnsharpMaskRadiusPropertyPresenter = argUnsharpMaskRadiusPropertyPresenter;
            UnsharpMaskThresholdPropertyPresenter = argUnsharpMaskThresholdPropertyPresenter;

            // Each reset goes through the matching property setter rather than the settings
            // object, so the change tolerance applies and the resulting settings notification
            // refreshes the UI.
            ResetAmountCommand = new SimpleCommand(o => PrintSharpening = DefaultSettings.SharpeningOutputAmount);
            ResetRadiusCommand = new SimpleCommand(o => Radius = DefaultSettings.SharpeningOutputRadius);
            ResetThresholdCommand = new SimpleCommand(o => Threshold = DefaultSettings.SharpeningOutputThreshold);

            if (argHasPhotoshopExportCapability)
            {
                // Created with false as its third argument, and later enabled or disabled only
                // through ShowPsdOptions.
                m_cropMode_CropToPath = new(CropExportMethod.CropToPath, I18N.CROP_TO_PATH, false);
                CropModes =
                [
                    new(CropExportMethod.RespectCrop, I18N.RESPECT_CROP),
                    new(CropExportMethod.IgnoreCrop, I18N.IGNORE_CROP),
                    m_cropMode_CropToPath,
                ];
            }
            else
            {
                CropModes =
                [
                    new(CropExportMethod.RespectCrop, I18N.RESPECT_CROP),
                    new(CropExportMethod.IgnoreCrop, I18N.IGNORE_CROP),
                ];
            }
        }

        #endregion Constructors

        #region Public Properties

        /// <summary>
        /// Expression-bodied, so every read builds a new array of the three viewing-distance units.
        /// </summary>
        public static ImmutableTextValuePair<SharpeningOutputViewingDistanceUnit>[] Units => new ImmutableTextValuePair<SharpeningOutputViewingDistanceUnit>[]
        {
           new ImmutableTextValuePair<SharpeningOutputViewingDistanceUnit>(SharpeningOutputViewingDistanceUnit.Inches, "in"),
           new ImmutableTextValuePair<SharpeningOutputViewingDistanceUnit>(SharpeningOutputViewingDistanceUnit.Centimeters, "cm"),
           new ImmutableTextValuePair<SharpeningOutputViewingDistanceUnit>(SharpeningOutputViewingDistanceUnit.PercentOfDiagonal, I18N.PCT_OF_DIAGONAL)
        };

        /// <summary>
        /// Also rebuilt on every read; UnspecifiedFromCrdData is not offered here, although
        /// UpdateVisibilityProperties handles it.
        /// </summary>
        public static ImmutableTextValuePair<SharpeningOutputControl>[] SharpeningModes => new ImmutableTextValuePair<SharpeningOutputControl>[]
        {
           new ImmutableTextValuePair<SharpeningOutputControl>(SharpeningOutputControl.None,I18N.NO_OUTPUT_SHARPENING),
           new ImmutableTextValuePair<SharpeningOutputControl>(SharpeningOutputControl.ForScreen,I18N.OUTPUT_SHARPENING_FOR_SCREEN),
           new ImmutableTextValuePair<SharpeningOutputControl>(SharpeningOutputControl.ForPrint,I18N.OUTPUT_SHARPENING_FOR_PRINT),
           new ImmutableTextValuePair<SharpeningOutputControl>(SharpeningOutputControl.Disable,I18N.DISABLE_ALL)
        };

        public TextValuePairExtended<CropExportMethod>[] CropModes { get; set; }

        public IAdjustmentsProcessingSettings SelectedDestination
        {
            get => m_selectedDestination;
            set
            {
                // PT-9377: Handle PropertyChanged in VM isntead of the control
                m_selectedDestination.PropertyChanged -= SelectedDestination_PropertyChanged;
                // A null assignment falls back to the shared default, so every getter below can
                // dereference SelectedDestination without checks.
                m_selectedDestination = value ?? s_fallbackSettings;
                // The handler moves from the old object to the new one, so only the current
                // settings drive this view model's notifications.
                m_selectedDestination.PropertyChanged += SelectedDestination_PropertyChanged;

                // An empty property name tells WPF bindings that every property may have changed,
                // so all bound values are re-read from the new settings.
                OnPropertyChanged(string.Empty);
                // Runs after the switch, so the flags match the new object's sharpening mode even
                // when it equals the old one and no settings event fires.
                UpdateVisibilityProperties();
            }
        }

        public CropExportMethod SelectedCropMode
        {
            get => SelectedDestination.CropExportMethod;
            set
            {
                // Rejects integers cast to the enum that name no member. The value is logged and
                // the settings stay unchanged, and the same guard recurs in the next two setters.
                if (!Enum.IsDefined(typeof(CropExportMethod), value))
                {
                    Log.LogLineAndDebugFail("OutputRecipeAdjustmentsTabViewModel.SelectedCropMode: cannot set to unknown value: " + value);
                    return;
                }
                SelectedDestination.CropExportMethod = value;
            }
        }

        public SharpeningOutputControl SelectedSharpeningMode
        {
            get => SelectedDestination.SharpeningOutputControl;
            set
            {
                if (!Enum.IsDefined(typeof(SharpeningOutputControl), value))
                {
                    Log.LogLineAndDebugFail("OutputRecipeAdjustmentsTabViewModel.SharpeningOutputControl: cannot set to unknown value: " + value);
                    return;
                }

                SelectedDestination.SharpeningOutputControl = value;
            }
        }

        public SharpeningOutputViewingDistanceUnit SelectedScaleUnit
        {
            get => SelectedDestination.SharpeningOutputViewingDistanceUnit;
            set
            {
                if (!Enum.IsDefined(typeof(SharpeningOutputViewingDistanceUnit), value))
                {
                    Log.LogLineAndDebugFail("OutputRecipeAdjustmentsTabViewModel.SharpeningOutputViewingDistanceUnit: cannot set to unknown value: " + value);
                    return;
                }

                SelectedDestination.SharpeningOutputViewingDistanceUnit = value;
            }
        }

        public float ViewDistance
        {
            get => SelectedDestination.SharpeningOutputViewingDistance;
            set
            {
                // Same tolerance check as in the three setters below; the getter always reads the
                // live settings value, so a skipped write leaves the UI showing the stored number.
                if (Math.Abs(value - SelectedDestination.SharpeningOutputViewingDistance) >= c_minRequiredChange)
                {
                    SelectedDestination.SharpeningOutputViewingDistance = value;
                }
            }
        }

        public float PrintSharpening
        {
            get => SelectedDestination.SharpeningOutputAmount;
            set
            {
                if (Math.Abs(value - SelectedDestination.SharpeningOutputAmount) >= c_minRequiredChange)
                {
                    SelectedDestination.SharpeningOutputAmount = value;
                }
            }
        }

        public float Threshold
        {
            get => SelectedDestination.SharpeningOutputThreshold;
            set
            {
                if (Math.Abs(value - SelectedDestination.SharpeningOutputThreshold) >= c_minRequiredChange)
                {
                    SelectedDestination.SharpeningOutputThreshold = value;
                }
            }
        }

        public float Radius
        {
            get => SelectedDestination.SharpeningOutputRadius;
            set
            {
                if (Math.Abs(value - SelectedDestination.SharpeningOutputRadius) >= c_minRequiredChange)
                {
                    SelectedDestination.SharpeningOutputRadius = value;
                }
            }
        }

        /// <summary>
        /// These flag setters raise PropertyChanged on every assignment, even when the value is the
        /// same, and they are set only by UpdateVisibilityProperties.
        /// </summary>
        public bool IsSlidersVisible
        {
            get => m_isSlidersVisible; private set
            {
                m_isSlidersVisible = value;
                OnPropertyChanged(nameof(IsSlidersVisible));
            }
        }

        public bool IsRadiusSliderVisible
        {
            get => m_isRadiusSliderVisible; private set
            {
                m_isRadiusSliderVisible = value;
                OnPropertyChanged(nameof(IsRadiusSliderVisible));
            }
        }

        public bool IsViewDistVisible
        {
            get => m_isViewDistVisible; private set
            {
                m_isViewDistVisible = value;
                OnPropertyChanged(nameof(IsViewDistVisible));
            }
        }

        public ICommand ResetAmountCommand { get; }

        public ICommand ResetRadiusCommand { get; }

        public ICommand ResetThresholdCommand { get; }

        /// <summary>
        /// Controls whether the crop-to-path choice can be picked; it is not backed by the settings
        /// object.
        /// </summary>
        public bool ShowPsdOptions
        {
            get => m_showPsdOptions;
            set
            {
                // No change means nothing to do, so crop mode and the list entry are left alone.
                if (value == m_showPsdOptions)
                {
                    return;
                }

                m_showPsdOptions = value;

                // If psd isn't available, just set the crop mode away from crop to path if needed.
                // We don't want to change an explicitly-set recipe crop for TIFF or JPEG just because the format can't change back.
                if (!m_showPsdOptions && SelectedCropMode == CropExportMethod.CropToPath)
                {
                    // Turning the option off moves a crop-to-path setting to RespectCrop. Turning
                    // it back on does not restore crop-to-path.
                    SelectedCropMode = CropExportMethod.RespectCrop;
                }

                // Skipped when the constructor built no crop-to-path entry.
                if (m_cropMode_CropToPath != null) { m_cropMode_CropToPath.IsEnabled = m_showPsdOptions; }
            }
        }

        #endregion Public Properties

        #region Private Methods

        /// <summary>
        /// Maps the current sharpening mode to the three flags: None, UnspecifiedFromCrdData and
        /// Disable hide everything. ForScreen shows the sliders with radius but no viewing
        /// distance, and ForPrint shows the sliders with viewing distance but no radius. Any other
        /// value leaves the flags as they were.
        /// </summary>
        private void UpdateVisibilityProperties()
        {
            switch (SelectedSharpeningMode)
            {
                case SharpeningOutputControl.None:
                case SharpeningOutputControl.UnspecifiedFromCrdData:
                case SharpeningOutputControl.Disable:
                    IsSlidersVisible = false;
                    IsRadiusSliderVisible = false;
                    IsViewDistVisible = false;
                    break;

                case SharpeningOutputControl.ForScreen:
                    IsSlidersVisible = true;
                    IsRadiusSliderVisible = true;
                    IsViewDistVisible = false;
                    break;

                case SharpeningOutputControl.ForPrint:
                    IsSlidersVisible = true;
                    IsRadiusSliderVisible = false;
                    IsViewDistVisible = true;
                    break;
            }
        }

        /// <summary>
        /// Translates settings property names into this view model's names, so a change made
        /// anywhere to the current settings object reaches the bindings.
        /// </summary>
        private void SelectedDestination_PropertyChanged(object? argSender, PropertyChangedEventArgs? argE)
        {
            // A null argument gives a null name, which matches no case, and names not listed here
            // are ignored.
            switch (argE?.PropertyName)
            {
                case nameof(IAdjustmentsProcessingSettings.SharpeningOutputControl):
                    // Visibility is recomputed before the mode notification, so bindings reading
                    // the new mode also see the matching flags.
                    UpdateVisibilityProperties();
                    OnPropertyChanged(nameof(SelectedSharpeningMode));
                    break;

                case nameof(IAdjustmentsProcessingSettings.SharpeningOutputViewingDistanceUnit):
                    OnPropertyChanged(nameof(SelectedScaleUnit));
                    break;

                case nameof(IAdjustmentsProcessingSettings.SharpeningOutputViewingDistance):
                    OnPropertyChanged(nameof(ViewDistance));
                    break;

                case nameof(IAdjustmentsProcessingSettings.SharpeningOutputThreshold):
                    OnPropertyChanged(nameof(Threshold));
                    break;

                case nameof(IAdjustmentsProcessingSettings.SharpeningOutputRadius):
                    OnPropertyChanged(nameof(Radius));
                    break;

                case nameof(IAdjustmentsProcessingSettings.SharpeningOutputAmount):
                    OnPropertyChanged(nameof(PrintSharpening));
                    break;

                case nameof(IAdjustmentsProcessingSettings.CropExportMethod):
                    OnPropertyChanged(nameof(SelectedCropMode));
                    break;
            }
        }

        #endregion Private Methods
    }
}
