/*
 * Presents a recipe's scaling settings as a method, a unit and a single Value whose meaning
 * depends on the method. Each method keeps its own stored value, so switching the method shows
 * that method's last value rather than converting the current one. Settings changes reach
 * OnSettingsPropertyChanged through the base class and are mapped to the view properties they
 * affect.
 */
using GARTARO.C1.Core.DestinationProcessing;
using GARTARO.C1.Localization;
using GARTARO.C1.ViewModels.Collections;
using GARTARO.C1.ViewModels.Tools.Export.DefaultExportSettings;

namespace GARTARO.C1.ViewModels.Tools.Output
{
    /// <summary>
    /// The scale of a recipe's output: the method, its unit, and the value of the chosen method.
    /// </summary>
    public class OutputScaleMenuViewModel : OutputSettingsMenuViewModelBase<IScaleProcessingSettings>
    {
        public OutputScaleMenuViewModel()
            : base(DefaultBasicProcessingSettings.Default)
        {
        }

        /// <summary>
        /// Display pairs for the method choice; the unit pairs below use fixed abbreviations
        /// instead of localized text.
        /// </summary>
        public ImmutableTextValuePair<ScalingMethod>[] ScaleMethods { get; } =
        {
            new(ScalingMethod.Fixed, I18N.SCALE_FIXED),
            new(ScalingMethod.Width, I18N.SCALE_WIDTH),
            new(ScalingMethod.Height, I18N.SCALE_HEIGHT),
            new(ScalingMethod.LongEdge, I18N.SCALE_LONG_EDGE),
            new(ScalingMethod.ShortEdge, I18N.SCALE_SHORT_EDGE)
        };

        public ImmutableTextValuePair<ScalingUnit>[] ScaleUnits { get; } =
        {
            new(ScalingUnit.Pixels, "px"),
            new(ScalingUnit.Millimeters, "mm"),
            new(ScalingUnit.Centimeters, "cm"),
            new(ScalingUnit.Inches, "in")
        };

        public ScalingMethod ScaleType
        {
            get => Settings.ScaleType;
            set => Settings.ScaleType = value;
        }

        public ScalingUnit ScaleUnit
        {
            get => Settings.ScaleUnit;
            set => Settings.ScaleUnit = value;
        }

        /// <summary>
        /// The value of the chosen method: a percentage for Fixed, else a length in the unit.
        /// </summary>
        public double Value
        {
            get
            {
                // Fixed and any method not listed fall to the default branch and read ScaleFixed.
                // For example, with ScaleType LongEdge, Value returns ScaleLongEdge.
                switch (ScaleType)
                {
                    case ScalingMethod.Width: return Settings.ScaleWidth;
                    case ScalingMethod.Height: return Settings.ScaleHeight;
                    case ScalingMethod.LongEdge: return Settings.ScaleLongEdge;
                    case ScalingMethod.ShortEdge: return Settings.ScaleShortEdge;
                    default: return Settings.ScaleFixed;
                }
            }
            // Only the field of the current method is written, so setting 2000 under LongEdge
            // leaves the other methods' values as they were.
            set
            {
                switch (ScaleType)
                {
                    case ScalingMethod.Width: Settings.ScaleWidth = value; break;
                    case ScalingMethod.Height: Settings.ScaleHeight = value; break;
                    case ScalingMethod.LongEdge: Settings.ScaleLongEdge = value; break;
                    case ScalingMethod.ShortEdge: Settings.ScaleShortEdge = value; break;
                    default: Settings.ScaleFixed = value; break;
                }
            }
        }

        protected override void OnSettingsPropertyChanged(string? argPropertyName)
        {
            switch (argPropertyName)
            {
                // Changing the method changes which field Value reads, so Value is raised too.
                case nameof(IScaleProcessingSettings.ScaleType):
                    OnPropertyChanged(nameof(ScaleType));
                    OnPropertyChanged(nameof(Value));
                    break;
                // The unit does not alter the stored number, so Value is not raised.
                case nameof(IScaleProcessingSettings.ScaleUnit):
                    OnPropertyChanged(nameof(ScaleUnit));
                    break;
                // A change to any method's field raises Value, even when the current method does
                // not show that field; listeners then read the same number again.
                case nameof(IScaleProcessingSettings.ScaleFixed):
                case nameof(IScaleProcessingSettings.ScaleWidth):
                case nameof(IScaleProcessingSettings.ScaleHeight):
                case nameof(IScaleProcessingSettings.ScaleLongEdge):
                case nameof(IScaleProcessingSettings.ScaleShortEdge):
                    OnPropertyChanged(nameof(Value));
                    break;
            }
        }
    }
}
