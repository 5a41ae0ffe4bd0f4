/*
 * Repair layer view model fixed to the clone method. The caller supplies the core layer and the
 * display name, and the base class handles the rest.
 */
using GARTARO.C1.Core.LocalAdjustments;
using GARTARO.C1.ImageCoreWrapper.LocalAdjustments;
using GARTARO.ResharperAnnotations;



namespace GARTARO.C1.ViewModels.Tools.LocalAdjustments.Layers
{
  public class CloneRepairLayerViewModel : RepairLayerViewModel<CloneRepairLayerViewModelSettings>
  {
    public CloneRepairLayerViewModel([NotNull] ICoreLocalAdjustmentsLayerTypeSpecific argLayer, string argDisplayName)
        : base(argLayer, CoreCloneMethod.Clone, argDisplayName)
    {
    }
  }
}
