/*
 * Maps a layer's clone method to its localized type label, either directly or through the method
 * stored in the layer settings. Adjustment, Clone and Heal each have a string. Any other value
 * throws ArgumentException naming the method.
 */
using GARTARO.C1.ImageCoreWrapper.LocalAdjustments;
using GARTARO.C1.Localization;
using GARTARO.C1.ViewModels.Tools.LocalAdjustments.Layers;
using GARTARO.ResharperAnnotations;
using System;




namespace GARTARO.C1.ViewModels.Tools.LocalAdjustments
{
  public static class LocalAdjustmentsI18N
  {
    [NotNull]
    public static string GetLayerTypeString([NotNull] ILayerViewModelSettings argLayerSettings)
    {
      return GetLayerTypeString(argLayerSettings.CloneMethod);
    }

    [NotNull]
    public static string GetLayerTypeString(CoreCloneMethod argCloneMethod)
    {
      switch (argCloneMethod)
      {
        case CoreCloneMethod.Adjustment: return I18N.ADJUST_METHOD;
        case CoreCloneMethod.Clone: return I18N.CLONE_METHOD_CLONE;
        case CoreCloneMethod.Heal: return I18N.CLONE_METHOD_HEAL;
      }
      throw new ArgumentException($"{nameof(GetLayerTypeString)} cannot find string for layer type: '{argCloneMethod}'");
    }
  }
}
