/*
 * Style support is decided by view model type: clone and heal repair layers have none, and every
 * other layer supports styles.
 */
namespace GARTARO.C1.ViewModels.Tools.LocalAdjustments.Layers
{
  public static class  LayerViewModelExtensions
  {
    public static bool DoesLayerSupportStyles(this ILayerViewModel argLayer)
    {
      return !(argLayer is CloneRepairLayerViewModel || argLayer is HealRepairLayerViewModel);
    }
  }
}
