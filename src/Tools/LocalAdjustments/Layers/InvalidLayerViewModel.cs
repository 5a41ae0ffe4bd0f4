/*
 * Read-only placeholder entry named "Invalid Layer", with its own settings type so IsMatching
 * accepts only InvalidLayerViewModelSettings.
 */
using GARTARO.C1.ImageCoreWrapper.LocalAdjustments;

namespace GARTARO.C1.ViewModels.Tools.LocalAdjustments.Layers
{
  public class InvalidLayerViewModelSettings : ILayerViewModelSettings
  {
    public CoreCloneMethod CloneMethod { get; }
  }

  public class InvalidLayerViewModel : ReadonlyLayerViewModelBase<InvalidLayerViewModelSettings>
  {
    public InvalidLayerViewModel() : base("Invalid Layer") { }
  }
}
