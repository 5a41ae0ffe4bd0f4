/*
 * One runnable action with a display name, an optional image, an address string and an
 * asynchronous run.
 */
using System.Threading.Tasks;
using System.Windows.Media.Imaging;

namespace GARTARO.C1.ViewModels.Tools.Output
{
    public interface IUserAction
    {
        string DisplayName { get; }
        BitmapSource? Image { get; }
        string GetActionAddress();
        Task RunAction();
    }
}
