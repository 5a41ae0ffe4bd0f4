using GARTARO.C1.Core;

namespace GARTARO.C1.ViewModels.Styles
{
    /// <summary>
    /// Creates the tooltips of style entries.
    /// </summary>
    public interface IStyleTooltipFactory
    {
        StyleToolTip CreateTooltip(IStyle argStyle, StyleStateInfo argStyleStateInfo);

        CustomStyleTooltip CreateCustomTooltip(string argCustomTooltip);
    }
}
