/*
 * Base for non-editable layer entries. It keeps only the name given at construction and otherwise
 * reports fixed values: disabled, no luma mask, Invalid clone method, neither editable nor
 * reorderable. Every setter here accepts a value and discards it.
 */
using GARTARO.C1.ImageCoreWrapper.LocalAdjustments;

namespace GARTARO.C1.ViewModels.Tools.LocalAdjustments.Layers
{
  public abstract class ReadonlyLayerViewModelBase<TSettings> : ViewModelBase,
    ILayerViewModel
    where TSettings : ILayerViewModelSettings
  {
    private string m_name;

    public string Name { get => m_name; set { } }

    public bool HasLumaMask { get => false; set {} }

    public bool CanAddLuma { get => false;
      set {}
    }

    public bool IsEnabled { get => false; set {} }

    public CoreCloneMethod CloneMethod => CoreCloneMethod.Invalid;

    public bool IsEditable => false;

    public bool CanReorder => false;

    protected ReadonlyLayerViewModelBase(string argName)
    {
      m_name = argName;
    }

    /// <summary>
    /// Matches by settings type only, as in the core layer base.
    /// </summary>
    public bool IsMatching(ILayerViewModelSettings argLayerSettings)
    {
      return argLayerSettings is TSettings;
    }
  }
}
