/*
 * Supplies color patches as index-aware brushes, built with a caller-supplied color transform, and
 * gets or sets the selected color index.
 */
using System.Collections.Generic;
using System.Windows.Media;
using GARTARO.C1.Framework.Collections;

namespace GARTARO.C1.ViewModels.Tools.SelectiveColor
{
    public interface IColorPatchesSource
    {
        IEnumerable<IIndexAwareItem<Brush>> GetColors(System.Func<Color, Color> argTransform);
        int SetSelectedColor(int argColorIndex);
        int GetSelectedColor();
    }
}
