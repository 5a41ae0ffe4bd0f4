using System.Collections.Generic;

namespace GARTARO.C1.ViewModels.Menu
{
    /// <summary>
    /// Generates the items of a menu when it opens.
    /// </summary>
    public interface IMenuGenerator
    {
        IEnumerable<IMenuItemViewModel> Generate();
    }
}
