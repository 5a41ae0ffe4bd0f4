namespace GARTARO.C1.Core.Interfaces
{
    /// <summary>
    /// Where the tool panels of a workspace are placed.
    /// </summary>
    public enum ToolPanelPosition
    {
    }
}
