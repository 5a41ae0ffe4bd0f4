/*
 * Creates style tooltips and hands the localizer and preset path translator it was given to each
 * StyleToolTip. Custom tooltips need neither and just wrap the given text. Both methods return a
 * new object on every call.
 */
using GARTARO.C1.Core;
using GARTARO.ResharperAnnotations;

namespace GARTARO.C1.ViewModels.Styles
{
    public class StyleTooltipFactory : IStyleTooltipFactory
    {
        [NotNull]
        private readonly ILocalizer m_localizer;

        [NotNull]
        private readonly IPresetPathTranslator m_presetPathTranslator;

        public StyleTooltipFactory([NotNull] ILocalizer argLocalizer, [NotNull] IPresetPathTranslator argPresetPathTranslator)
        {
            this.m_localizer = argLocalizer;
            this.m_presetPathTranslator = argPresetPathTranslator;
        }

        [NotNull]
        public StyleToolTip CreateTooltip([NotNull] IStyle argStyle, [NotNull] StyleStateInfo argStyleStateInfo)
        {
            return new StyleToolTip(argStyle, argStyleStateInfo, m_localizer, m_presetPathTranslator);
        }

        [NotNull]
        public CustomStyleTooltip CreateCustomTooltip([NotNull] string argCustomTooltip)
        {
            return new CustomStyleTooltip(argCustomTooltip);
        }
    }
}
