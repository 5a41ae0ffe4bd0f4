/*
 * Repair layer view model fixed to the Heal clone method; IsMatching accepts
 * HealRepairLayerViewModelSettings, and the display name passes through to the base.
 */
using GARTARO.C1.Core.LocalAdjustments;
using GARTARO.C1.ImageCoreWrapper.LocalAdjustments;
using GARTARO.ResharperAnnotations;

namespace GARTARO.C1.ViewModels.Tools.LocalAdjustments.Layers
{
  public class HealRepairLayerViewModel : RepairLayerViewModel<HealRepairLayerViewModelSettings>
  {
    public HealRepairLayerViewModel([NotNull] ICoreLocalAdjustmentsLayerTypeSpecific argLayer, string argDisplayName)
      : base(argLayer, CoreCloneMethod.Heal, argDisplayName)
    {
    }
  }
}
