using System;
using GARTARO.C1.ViewModels.Tools.LocalAdjustments.Layers;

namespace GARTARO.C1.ViewModels.Tools.LocalAdjustments
{
    /// <summary>
    /// One row of the layers list: the layer's view model and the drag of the row by the view.
    /// </summary>
    public class LayerListItemViewModel : ViewModelBase, IDisposable
    {
        /// <summary>
        /// Asked when the view starts dragging the row; false refuses the drag.
        /// </summary>
        public event Func<bool>? DragStarting;

        public event Action? DragEnded;

        public LayerListItemViewModel(ILayersListViewModel argOwner, ILayerViewModel argLayer)
        {
            Owner = argOwner;
            Layer = argLayer;
        }

        public ILayersListViewModel Owner { get; }

        public ILayerViewModel Layer { get; }

        public bool TryBeginDrag()
        {
            return DragStarting?.Invoke() ?? true;
        }

        public void EndDrag()
        {
            DragEnded?.Invoke();
        }

        /// <summary>
        /// Detaches the layer's view model from its core layer; calling it again does nothing more.
        /// </summary>
        public void Dispose()
        {
            (Layer as IDisposable)?.Dispose();
        }
    }
}
