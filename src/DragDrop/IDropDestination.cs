namespace GARTARO.C1.ViewModels.DragDrop
{
    /// <summary>
    /// A place that dragged items can be dropped on.
    /// </summary>
    public interface IDropDestination
    {
    }
}
