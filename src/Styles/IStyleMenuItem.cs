using System.Collections.Generic;

namespace GARTARO.C1.ViewModels.Styles
{
    /// <summary>
    /// An entry of a styles menu or tree: a style, a folder of entries or a divider.
    /// </summary>
    public interface IStyleMenuItem
    {
        string DisplayName { get; }

        bool HasChildren { get; }

        bool IsBuiltIn { get; }

        IEnumerable<IStyleMenuItem> Children { get; }
    }
}
