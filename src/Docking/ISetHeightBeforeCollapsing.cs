namespace GARTARO.C1.ViewModels.Docking
{
    /// <summary>
    /// A docked element that keeps its height from before it was collapsed.
    /// </summary>
    public interface ISetHeightBeforeCollapsing
    {
    }
}
