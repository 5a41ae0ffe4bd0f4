namespace GARTARO.C1.ViewModels.DragDrop
{
    /// <summary>
    /// Where the drop marker is shown in the browser during a drag.
    /// </summary>
    public enum ShowMarkerPosition
    {
        None
    }
}
