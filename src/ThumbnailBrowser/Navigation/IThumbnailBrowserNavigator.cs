using GARTARO.C1.Core;
using GARTARO.C1.Core.ModelEntities;
using GARTARO.C1.Core.Selection.Manipulators;

namespace GARTARO.C1.ViewModels.ThumbnailBrowser.Navigation
{
    /// <summary>
    /// Changes the selection of the browser's collection for clicks and arrow keys.
    /// </summary>
    public interface IThumbnailBrowserNavigator
    {
        bool HandleVariantSelection(ISimpleCollection argCollection, IVariant argVariant, VariantSelectionMode argSelectionMode);

        bool HandleOperation(ISimpleCollection argCollection, SelectionOperation argOperation);
    }
}
