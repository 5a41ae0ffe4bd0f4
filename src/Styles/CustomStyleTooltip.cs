/*
 * Tooltip whose three texts are all the same fixed string given at construction, unlike
 * StyleToolTip, which builds its texts from a style's settings.
 */
using GARTARO.ResharperAnnotations;

namespace GARTARO.C1.ViewModels.Styles
{
    public class CustomStyleTooltip : IStyleTooltip
    {
        [NotNull] private readonly string m_customTooltip;

        public CustomStyleTooltip([NotNull] string argCustomTooltip)
        {
            m_customTooltip = argCustomTooltip;
        }

        public string ContainedSettings => m_customTooltip;

        public string ContainedSettingsWithoutApplyToMultipleTip => m_customTooltip;

        public string ActiveAndOverwrittenSettings => m_customTooltip;
    }
}
