/*
 * Plain settable container for a layer's name, enabled state, opacity and generated-mask contents,
 * implementing both core layer-properties interfaces. The layer starts disabled unless told
 * otherwise.
 */
using GARTARO.C1.Core;
using GARTARO.C1.Core.LocalAdjustments;
using GARTARO.C1.ImageCoreWrapper.LocalAdjustments;



namespace GARTARO.C1.ViewModels.Tools.LocalAdjustments
{
  public class SimpleLocalAdjustmentsLayerProperties : ICoreLocalAdjustmentsLayerTypeSpecific, ICoreLocalAdjustmentsLayerProperties
  {
    public bool                           LayerEnabled { get; set; }
    public float                          LayerOpacity { get; set; }
    public bool                           HasLumaMask { get; }
    public LocalAdjustmentsMask.GeneratedMaskContentsType GeneratedMaskContents { get; set; }
    public string                         LayerName { get; set; }
    /// <summary>
    /// Always the enum default, and IsCloneOrHealLayer is always false; HasLumaMask has no setter,
    /// so it stays false.
    /// </summary>
    public CoreCloneMethod Method => default(CoreCloneMethod);
    public bool IsCloneOrHealLayer => false;

    public SimpleLocalAdjustmentsLayerProperties(string argLayerName, bool argIsEnabled = false)
    {
      LayerEnabled = argIsEnabled;
      LayerName = argLayerName;
    }
  }
}
