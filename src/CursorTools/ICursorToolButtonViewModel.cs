namespace GARTARO.C1.ViewModels.CursorTools
{
    /// <summary>
    /// The button of a cursor tool in a tool panel.
    /// </summary>
    public interface ICursorToolButtonViewModel
    {
    }
}
