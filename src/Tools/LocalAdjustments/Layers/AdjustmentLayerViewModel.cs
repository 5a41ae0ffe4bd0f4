/*
 * View model for an editable adjustment layer. It copies the core layer's opacity once at
 * construction into a change-notifying property, keeps a fixed type display name, and always
 * allows a luma mask to be added.
 */
using GARTARO.C1.Core.LocalAdjustments;
using GARTARO.C1.ImageCoreWrapper.LocalAdjustments;



namespace GARTARO.C1.ViewModels.Tools.LocalAdjustments.Layers
{
  public class AdjustmentLayerViewModel : CoreLayerViewModelBase<AdjustmentLayerViewModelSettings>, IMaskedLayerViewModel
  {
    private float m_opacity;

    public float LayerOpacity
    {
      get => m_opacity;
      set => NotifyIfValueChanged(value, ref m_opacity);
    }

    public string LayerTypeDisplayName { get; }


    public override bool CanAddLuma => true;



    public AdjustmentLayerViewModel(ICoreLocalAdjustmentsLayerTypeSpecific argLayer, string argLayerTypeDisplayName) :
      base(argLayer, CoreCloneMethod.Adjustment, argIsEditable: true)
    {
      // This is a snapshot: later changes to the core layer's opacity are not read back here.
      LayerOpacity = argLayer.LayerOpacity;
      LayerTypeDisplayName = argLayerTypeDisplayName;
    }
  }
}
