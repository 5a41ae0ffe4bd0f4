using GARTARO.C1.Core.ModelEntities;

namespace GARTARO.C1.ViewModels.DragDrop
{
    /// <summary>
    /// Handles what is dragged into the thumbnail browser from outside.
    /// </summary>
    public interface IThumbnailBrowserDragDropHandler
    {
        /// <summary>Where a drop on the browser's background goes for the collection shown.</summary>
        IDropDestination? GetDropDestination(ISimpleCollection? argCollection);
    }
}
