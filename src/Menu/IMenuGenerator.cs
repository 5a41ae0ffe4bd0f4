using System.Collections.Generic;

namespace GARTARO.C1.ViewModels.Menu
{
    /// <summary>
    /// Builds the entries of a menu when it is opened.
    /// </summary>
    public interface IMenuGenerator
    {
        IEnumerable<IMenuItemViewModel> Generate();
    }
}
