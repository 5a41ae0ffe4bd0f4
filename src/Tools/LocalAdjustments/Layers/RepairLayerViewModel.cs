/*
 * Adds layer opacity and a type display name to the core layer base, as used by
 * HealRepairLayerViewModel. Opacity is copied at construction and then updated when the base sees
 * a LayerOpacity change from the core layer. It is never written back to the core layer, and these
 * layers can't add a luma mask.
 */
using GARTARO.C1.Core.LocalAdjustments;
using GARTARO.C1.ImageCoreWrapper.LocalAdjustments;
using GARTARO.ResharperAnnotations;

namespace GARTARO.C1.ViewModels.Tools.LocalAdjustments.Layers
{
  public abstract class RepairLayerViewModel<TSettings> : CoreLayerViewModelBase<TSettings>,
    IMaskedLayerViewModel
    where TSettings : ILayerViewModelSettings
  {
    private float m_opacity;

    public float LayerOpacity
    {
      get => m_opacity;
      set => NotifyIfValueChanged(value, ref m_opacity);
    }

    public override bool CanAddLuma => false;

    public string LayerTypeDisplayName { get; }

    protected RepairLayerViewModel(
      [NotNull] ICoreLocalAdjustmentsLayerTypeSpecific argLayer,
      CoreCloneMethod argCloneMethod, string argLayerTypeDisplayName) : base(argLayer, argCloneMethod)
    {
      // Goes through the setter, so it notifies, and the base constructor has already subscribed
      // to core changes by this point.
      LayerOpacity = argLayer.LayerOpacity;
      LayerTypeDisplayName = argLayerTypeDisplayName;
    }
  }
}
