/*
 * Adjusts white balance by converting between an RGB white balance and temperature/tint through
 * the variant's core image. If the variant has no core image, RGB-to-temperature conversion yields
 * (0, 0) and the reverse yields black (0, 0, 0).
 */
using GARTARO.C1.Common;
using GARTARO.C1.Core;
using GARTARO.C1.Core.Interfaces;
using GARTARO.C1.Framework;
using GARTARO.C1.ModelEntities;

namespace GARTARO.C1.ViewModels.Tools.WhiteBalance
{
    public static class WhiteBalanceConverter
    {
        public static ColorRGB IncrementWhiteBalanceTemperature(ICoreVariant argVariant, ColorRGB argWhiteBalance, Range argRange, float argIncrement)
        {
            // The adjustment is made in temperature/tint space, and the result is converted back
            // to RGB.
            var (temperature, tint) = WhiteBalanceToTemperatureTint(argVariant, argWhiteBalance);
            // The result is clamped to the range. For example, 5000 + 200 within 2000–10000 gives
            // 5200, while 9900 + 200 is held at 10000.
            temperature = MathHelper.Clamp(temperature + argIncrement, argRange.Start, argRange.End);
            return TemperatureTintToWhiteBalance(argVariant, temperature, tint);
        }

        public static ColorRGB IncrementWhiteBalanceTint(ICoreVariant argVariant, ColorRGB argWhiteBalance, Range argRange, float argIncrement)
        {
            var (temperature, tint) = WhiteBalanceToTemperatureTint(argVariant, argWhiteBalance);
            // Only tint changes here; the temperature from the conversion is passed back
            // unchanged.
            tint = MathHelper.Clamp(tint + argIncrement, argRange.Start, argRange.End);
            return TemperatureTintToWhiteBalance(argVariant, temperature, tint);
        }

        public static (float temperature, float tint) WhiteBalanceToTemperatureTint(ICoreVariant argVariant, ColorRGB argWhiteBalance)
        {
            var temperature = 0.0f;
            var tint = 0.0f;
            var converter = argVariant.CoreImage;

            // The zeros set above are returned when there is no core image to convert with.
            if (converter == null)
            {
                return (temperature, tint);
            }

            converter.ConvertWhiteBalanceToTemperatureAndTint(argWhiteBalance, out temperature, out tint);
            return (temperature, tint);
        }

        public static ColorRGB TemperatureTintToWhiteBalance(ICoreVariant argVariant, float argTemperature, float argTint)
        {
            var converter = argVariant.CoreImage;

            if (converter == null)
                return new ColorRGB(0.0f, 0.0f, 0.0f);

            converter.ConvertTemperatureAndTintToWhiteBalance(argTemperature, argTint, out var whiteBalance);
            return whiteBalance;
        }
    }
}
