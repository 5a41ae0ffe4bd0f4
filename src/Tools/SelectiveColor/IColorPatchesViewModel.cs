/*
 * Observable collection of color brushes with a selected index, settable directly or through a
 * command, plus a Refresh method.
 */
using System.Windows.Input;
using System.Windows.Media;
using GARTARO.C1.Framework.Collections;

namespace GARTARO.C1.ViewModels.Tools.SelectiveColor
{
    public interface IColorPatchesViewModel
    {
        ObserverableIndexAwareCollection<Brush> Colors { get; }
        int SelectedColorIndex { get; set; }
        ICommand SetSelectedColorIndex { get; }

        void Refresh();
    }
}
