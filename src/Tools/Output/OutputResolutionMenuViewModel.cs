/*
 * Exposes a destination's output resolution and unit to a menu, offering three selectable units
 * that each carry a label, an allowed range and a decimal count. Assigning Settings moves the
 * change subscription to the new object, clamps its resolution into the range of its current unit
 * and refreshes every binding. After that, the settings object's own change events are relayed as
 * Resolution and ResolutionUnitItem changes.
 */
using GARTARO.C1.Core.DestinationProcessing;
using GARTARO.C1.Framework;
using GARTARO.ModelCoreWrapper;
using GARTARO.ResharperAnnotations;
using System.ComponentModel;
using System.Linq;

namespace GARTARO.C1.ViewModels.Tools.Output
{
    public class OutputResolutionMenuViewModel :
        ViewModelBase
    {
        private class DefaultBasicProcessingSettings :
            IResolutionProcessingSettings
        {
            public double Resolution {
                get;
                set;
            }

            public ResolutionUnit ResolutionUnit {
                get;
                set;
            } = ResolutionUnit.Pixels_Per_CM;

            #region Implementation of INotifyPropertyChanged

            public event PropertyChangedEventHandler? PropertyChanged;

            protected void OnPropertyChanged(PropertyChangedEventArgs argE)
            {
                PropertyChanged?.Invoke(this, argE);
            }

            #endregion
        }

        /// <summary>
        /// Static, so every instance shares one fallback. A clamp applied after it is assigned
        /// through the setter, such as raising zero to 3.9 px/cm, stays on it for all instances.
        /// </summary>
        [NotNull]
        private static readonly IResolutionProcessingSettings s_fallbackSettings =
            new DefaultBasicProcessingSettings();
        [NotNull]
        private IResolutionProcessingSettings m_settings = s_fallbackSettings;


        /// <summary>
        /// Represents destination resolution setting. Setting is never <c>null</c>.
        /// </summary>
        [NotNull]
        public IResolutionProcessingSettings Settings
        {
            get => m_settings;
            // The handler is detached before the field is replaced, so the old object stops
            // driving this menu. Clamping runs after the new handler is attached, and the empty
            // property name then refreshes all bindings.
            set
            {
                m_settings.PropertyChanged -= SelectedDestination_PropertyChanged;
                m_settings = value ?? s_fallbackSettings;
                m_settings.PropertyChanged += SelectedDestination_PropertyChanged;
                EnsureValidSettings();
                OnPropertyChanged(string.Empty);
            }
        }

        public double Resolution
        {
            get => Settings.Resolution;
            set => Settings.Resolution = value;
        }

        [ItemNotNull, NotNull]
        public ResolutionUnitItem[] ResolutionUnits { get; } =
        {
            new ResolutionUnitCm(),
            new ResolutionUnitMm(),
            new ResolutionUnitInch()
        };

        [NotNull]
        public ResolutionUnitItem ResolutionUnitItem
        {
            // Matches the settings' unit against the three items; First throws
            // InvalidOperationException if the unit has no matching item.
            get => ResolutionUnits.First(ru => ru.ResUnit == Settings.ResolutionUnit);
            // Only the unit changes; the resolution value is not converted or re-clamped here.
            set => Settings.ResolutionUnit = value.ResUnit;
        }


        /// <summary>
        /// Writes the clamped value back into the settings object itself. Example: 5000 in pixels
        /// per centimetre exceeds 3937, so the settings' resolution becomes 3937; values already
        /// inside the range are left untouched.
        /// </summary>
        private void EnsureValidSettings()
        {
            if (Resolution < (double)ResolutionUnitItem.MinResolution ||
                Resolution > (double)ResolutionUnitItem.MaxResolution)
            {
                Resolution = Resolution.Clamp((double)ResolutionUnitItem.MinResolution,
                    (double)ResolutionUnitItem.MaxResolution);
            }
        }

        /// <summary>
        /// Resolution has the same name on this class and on the settings, so one nameof serves
        /// both. A unit change is announced as ResolutionUnitItem, the property that exposes the
        /// selected unit.
        /// </summary>
        private void SelectedDestination_PropertyChanged(object argSender, PropertyChangedEventArgs? argE)
        {
            switch (argE?.PropertyName)
            {
                case nameof(Resolution):
                    OnPropertyChanged(nameof(Resolution));
                    break;
                case nameof(Settings.ResolutionUnit):
                    OnPropertyChanged(nameof(ResolutionUnitItem));
                    break;
            }
        }

        #region Private classes

        /// <summary>
        /// This range is what EnsureValidSettings clamps to when the settings use pixels per
        /// centimetre, the fallback's default unit.
        /// </summary>
        private class ResolutionUnitCm : ResolutionUnitItem
        {
            internal ResolutionUnitCm()
            {
                Text = "px/cm";
                MinResolution = 3.9M;
                MaxResolution = 3937.0M;
                DecimalPlaces = 1;
            }

            public override ResolutionUnit ResUnit => ResolutionUnit.Pixels_Per_CM;
        }

        private class ResolutionUnitMm : ResolutionUnitItem
        {
            internal ResolutionUnitMm()
            {
                Text = "px/mm";
                // With the same conversion this gives about 0.39 and 393.7 px/mm.
                MinResolution = 0.39M;
                MaxResolution = 393.70M;
                DecimalPlaces = 2;
            }

            public override ResolutionUnit ResUnit => ResolutionUnit.Pixels_Per_MM;
        }

        private class ResolutionUnitInch : ResolutionUnitItem
        {
            internal ResolutionUnitInch()
            {
                Text = "px/in";
                MinResolution = 10M;
                MaxResolution = 10000M;
                DecimalPlaces = 0;
            }

            public override ResolutionUnit ResUnit => ResolutionUnit.Pixels_Per_Inch;
        }

        #endregion
    }
}
