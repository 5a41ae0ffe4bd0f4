using GARTARO.C1.Core;
using GARTARO.C1.Core.StylesSupport;

namespace GARTARO.C1.ViewModels.Styles
{
    /// <summary>
    /// A styles menu entry for one style and what clicking it does with the style.
    /// </summary>
    public interface IStyleMenuItemWithStyleAndAction : IStyleMenuItem
    {
        IStyle Style { get; }

        StyleSetter.SetAction Action { get; }
    }
}
