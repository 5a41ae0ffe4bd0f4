namespace GARTARO.C1.ViewModels.CursorTools
{
    /// <summary>
    /// Holds the selected cursor tool.
    /// </summary>
    public interface ICursorToolManager
    {
        CursorTool Selected { get; set; }
    }
}
