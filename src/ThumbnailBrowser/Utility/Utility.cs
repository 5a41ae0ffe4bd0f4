// The thumbnail browser imports this namespace but uses none of its types.
namespace GARTARO.C1.ViewModels.ThumbnailBrowser.Utility
{
}
