/*
 * Builds the view model for a core layer from a settings object. The settings' runtime type picks
 * the class, and the injected callback turns the same settings into the display name passed to its
 * constructor. The core layer goes to the new view model unchanged, so the caller must pair it
 * with settings of the right kind.
 */
using System;
using System.Linq;
using GARTARO.C1.Core.LocalAdjustments;
using GARTARO.C1.Core.LocalAdjustments.Wrapper.Interfaces;
using GARTARO.C1.Core.LocalAdjustments.Wrapper.Types;
using GARTARO.C1.ImageCoreWrapper.LocalAdjustments;
using GARTARO.ResharperAnnotations;

namespace GARTARO.C1.ViewModels.Tools.LocalAdjustments.Layers
{
  public class LayerViewModelFactory : ILayerViewModelFactory
  {
    /// <summary>
    /// Called once per Create with the settings that chose the class, so each kind can get its own
    /// display name.
    /// </summary>
    [NotNull] private readonly Func<ILayerViewModelSettings, string> m_getLayerDisplayName;

    public LayerViewModelFactory([NotNull] Func<ILayerViewModelSettings, string> argGetLayerDisplayName)
    {
      m_getLayerDisplayName = argGetLayerDisplayName;
    }

    public ILayerViewModel Create(
      ICoreLocalAdjustmentsLayerTypeSpecific argLayer,
      ILayerViewModelSettings argLayerSettings)
    {
      switch (argLayerSettings)
      {
        case AdjustmentLayerViewModelSettings adjustmentLayerViewModelSettings:
          return new AdjustmentLayerViewModel(argLayer, m_getLayerDisplayName(adjustmentLayerViewModelSettings));
        case CloneRepairLayerViewModelSettings cloneRepairLayerViewModelSettings:
          return new CloneRepairLayerViewModel(argLayer, m_getLayerDisplayName(cloneRepairLayerViewModelSettings));
        case HealRepairLayerViewModelSettings healRepairLayerViewModelSettings:
          return new HealRepairLayerViewModel(argLayer, m_getLayerDisplayName(healRepairLayerViewModelSettings));
        // Only adjustment, clone and heal settings are handled. Background, invalid or null
        // settings throw ArgumentException; for null the type name in the message is empty.
        default: throw new ArgumentException("ILayerViewModel cannot be created from specified layer settings: " +
                                             $"'{argLayerSettings?.GetType().Name}'");
      }
    }
  }
}
