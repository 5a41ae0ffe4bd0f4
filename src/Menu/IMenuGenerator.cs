using System.Collections.Generic;

namespace GARTARO.C1.ViewModels.Menu
{
    /// <summary>
    /// Builds the entries of a menu each time the menu opens.
    /// </summary>
    public interface IMenuGenerator
    {
        IEnumerable<IMenuItemViewModel> Generate();
    }
}
