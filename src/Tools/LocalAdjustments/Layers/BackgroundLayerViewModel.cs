/*
 * Read-only background layer view model, built from only a display name.
 */
namespace GARTARO.C1.ViewModels.Tools.LocalAdjustments.Layers
{
  public class BackgroundLayerViewModel : ReadonlyLayerViewModelBase<BackgroundLayerViewModelSettings>
  {
    public BackgroundLayerViewModel(string argDisplayName) : base(argDisplayName)
    {
    }
  }
}
