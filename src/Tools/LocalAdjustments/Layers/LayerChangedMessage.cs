/*
 * Immutable message carrying a layer's clone method, set once through the constructor.
 */
using GARTARO.C1.ImageCoreWrapper.LocalAdjustments;

namespace GARTARO.C1.ViewModels.Tools.LocalAdjustments.Layers
{
  public sealed class LayerChangedMessage
  {
    public CoreCloneMethod CloneMethod { get; }

    public LayerChangedMessage(CoreCloneMethod argCloneMethod)
    {
      CloneMethod = argCloneMethod;
    }
  }
}
