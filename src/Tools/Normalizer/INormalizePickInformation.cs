/*
 * Carries a pick's target color, which may be null.
 */
using GARTARO.C1.Common.OpenCore;
using GARTARO.ResharperAnnotations;

namespace GARTARO.C1.ViewModels.Tools.Normalizer
{
    public interface INormalizePickInformation
    {
        [CanBeNull]
        MultiColor? TargetColor { get; }
    }
}
