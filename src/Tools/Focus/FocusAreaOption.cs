/*
 * Focus area choices with fixed numeric values: none, nearest eye or face.
 */
namespace GARTARO.C1.ViewModels.Tools.Focus
{
    public enum FocusAreaOption
    {
        None = 0,
        NearestEye = 1,
        Face = 2
    }
}
