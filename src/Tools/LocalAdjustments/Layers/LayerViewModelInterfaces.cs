/*
 * Settings types say which kind of layer view model a core layer needs, through their runtime type
 * and CloneMethod. Adjustment and background settings report Invalid; clone and heal settings
 * report their own method.
 */
using GARTARO.C1.Core.LocalAdjustments;
using GARTARO.C1.Core.LocalAdjustments.Wrapper.Types;
using GARTARO.C1.ImageCoreWrapper.LocalAdjustments;
using GARTARO.ResharperAnnotations;

namespace GARTARO.C1.ViewModels.Tools.LocalAdjustments.Layers
{
  public class AdjustmentLayerViewModelSettings : ILayerViewModelSettings
  {
    public CoreCloneMethod CloneMethod => CoreCloneMethod.Invalid;
    /// <summary>
    /// Only adjustment settings carry this flag, and it stays mutable after creation.
    /// </summary>
    public bool FillNewLayers { get; set; }
  }

  public abstract class RepairLayerViewModelSettingsBase : ILayerViewModelSettings
  {
    /// <summary>
    /// Both repair subclasses set this field and their CloneMethod override to the same method.
    /// </summary>
    public readonly CoreCloneMethod CoreCloneMethod;
    public abstract CoreCloneMethod CloneMethod { get; }

    protected RepairLayerViewModelSettingsBase(CoreCloneMethod argCoreCloneMethod)
    {
      CoreCloneMethod = argCoreCloneMethod;
    }
  }

  public class CloneRepairLayerViewModelSettings : RepairLayerViewModelSettingsBase
  {
    public override CoreCloneMethod CloneMethod { get; } = CoreCloneMethod.Clone;

    public CloneRepairLayerViewModelSettings() : base(CoreCloneMethod.Clone)
    {
    }
  }

  public class HealRepairLayerViewModelSettings : RepairLayerViewModelSettingsBase
  {
    public override CoreCloneMethod CloneMethod { get; } = CoreCloneMethod.Heal;
    public HealRepairLayerViewModelSettings() : base(CoreCloneMethod.Heal)
    {
    }
  }

  public class BackgroundLayerViewModelSettings : ILayerViewModelSettings
  {
    public CoreCloneMethod CloneMethod => CoreCloneMethod.Invalid;
  }
}
