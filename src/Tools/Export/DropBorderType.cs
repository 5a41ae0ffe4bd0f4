/*
 * Three drop positions: no border, the top border or the bottom border.
 */
namespace GARTARO.C1.ViewModels.Tools.Export
{
    public enum DropBorderType
    {
        None,
        Top,
        Bottom
    }
}
