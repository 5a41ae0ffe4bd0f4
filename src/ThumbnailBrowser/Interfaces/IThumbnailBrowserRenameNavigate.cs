using GARTARO.C1.Core;
using GARTARO.C1.ViewModels.ThumbnailBrowser.Navigation.Renaming;

namespace GARTARO.C1.ViewModels.ThumbnailBrowser.Interfaces
{
    /// <summary>
    /// Moves name editing on to a neighbouring thumbnail.
    /// </summary>
    public interface IThumbnailBrowserRenameNavigate
    {
        (IVariant NavigatePrev, IVariant NavigateNext) PossibleNavigations(IVariant argVariant);

        void Navigate(IVariant argPrevVariant, IVariant argNextVariant, EndEditOption argEndEditOption);
    }
}
