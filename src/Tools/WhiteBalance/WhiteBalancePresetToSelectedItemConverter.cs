/*
 * Maps the special NonePreset to null for a selection control, and maps null back to NonePreset.
 * Any other value passes through unchanged in both directions.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using GARTARO.C1.Core;

namespace GARTARO.C1.ViewModels.Tools.WhiteBalance
{
    [ValueConversion(typeof(WhiteBalancePreset), typeof(WhiteBalancePreset))]
    public class WhiteBalancePresetToSelectedItemConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (Equals(value, WhiteBalanceToolViewModel.NonePreset))
            {
                // Null means nothing is shown as selected, instead of a "none" entry.
                return null!;
            }
            return value;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null)
            {
                // A cleared selection goes back to the source as NonePreset, which completes the
                // round trip.
                return WhiteBalanceToolViewModel.NonePreset;
            }
            return value;
        }
    }
}
