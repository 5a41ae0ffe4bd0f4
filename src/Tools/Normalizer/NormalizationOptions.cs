/*
 * Combinable flags for what normalization sets; All equals 3, meaning both RGB gain and exposure.
 */
using System;

namespace GARTARO.C1.ViewModels.Tools.Normalizer
{
    [Flags]
    public enum NormalizationOptions
    {
        NormalizationOptionsNone = 0,
        NormalizationSetRgbGain = 1,
        NormalizationSetExposure = 2,
        All = NormalizationSetRgbGain | NormalizationSetExposure
    }
}
