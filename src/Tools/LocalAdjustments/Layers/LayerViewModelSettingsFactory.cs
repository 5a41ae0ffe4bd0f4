/*
 * Maps a core clone method to a new settings object: Invalid gives adjustment settings, while
 * Clone and Heal give the matching repair settings. Any other value throws ArgumentException, and
 * background settings are never produced here.
 */
using System;
using GARTARO.C1.ImageCoreWrapper.LocalAdjustments;

namespace GARTARO.C1.ViewModels.Tools.LocalAdjustments.Layers
{
  public static class LayerViewModelSettingsFactory
  {
    public static ILayerViewModelSettings CreateFromCloneMethod(CoreCloneMethod argCloneMethod)
    {
      switch (argCloneMethod)
      {
        case CoreCloneMethod.Invalid:
          return new AdjustmentLayerViewModelSettings();
        case CoreCloneMethod.Clone:
          return new CloneRepairLayerViewModelSettings();
        case CoreCloneMethod.Heal:
          return new HealRepairLayerViewModelSettings();
        default:
          throw new ArgumentException($"CreateFromCloneMethodunknown clone method: {argCloneMethod}");
      }
    }
  }
}
