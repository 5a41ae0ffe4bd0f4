/*
 * Reads a white balance value and derives temperature or tint from it. Each getter resolves the
 * RGB value and runs a full conversion.
 */
using GARTARO.C1.Common;
using GARTARO.C1.Core;
using GARTARO.C1.ModelEntities;

namespace GARTARO.C1.ViewModels.Tools.WhiteBalance
{
    public static class WhiteBalanceHelper
    {
        public static float GetTemperature(ICoreVariant argVariant, IPropertySet argSource)
        {
            // The local-adjustments fallback is on by default, so the value falls back to the
            // variant when the source does not have it.
            var whiteBalance = GetWhiteBalance(argSource, argVariant);
            return WhiteBalanceConverter.WhiteBalanceToTemperatureTint(argVariant, whiteBalance).temperature;
        }

        public static float GetTint(ICoreVariant argVariant, IPropertySet argSource)
        {
            var whiteBalance = GetWhiteBalance(argSource, argVariant);
            return WhiteBalanceConverter.WhiteBalanceToTemperatureTint(argVariant, whiteBalance).tint;
        }

        public static ColorRGB GetWhiteBalance(IPropertySet argSource, ICoreVariant argVariant, bool argUseLocalAdjustmentsLayer = true)
        {
            // The value is looked up in order: the source set first, then the variant if allowed,
            // then the settings default.
            var foundVal = argSource.TryGetValue("WhiteBalance", out ColorRGB wb);

            if (!foundVal && argUseLocalAdjustmentsLayer)
            {
                foundVal = argVariant.TryGetValue("WhiteBalance", out wb);
            }
            if (!foundVal)
            {
                // Reached when neither lookup found a value, so a value is always returned.
                wb = argVariant.Settings.GetDefaultValue<ColorRGB>("WhiteBalance");
            }

            return wb;
        }
    }
}
