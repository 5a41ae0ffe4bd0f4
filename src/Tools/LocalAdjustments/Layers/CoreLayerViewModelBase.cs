/*
 * Mirrors one core layer as a layer list entry. It copies name, enabled state, luma-mask flag and
 * generated mask contents at construction, then follows the layer's PropertyChanged to keep them
 * in step. Name and IsEnabled are two-way: setting them writes to the core layer, and core changes
 * come back through the same setters. When the core layer's method maps to a settings type other
 * than TSettings, LayerTypeChanged is raised. Dispose removes the handler.
 */
using System;
using System.ComponentModel;
using GARTARO.C1.Core.LocalAdjustments;
using GARTARO.C1.ImageCoreWrapper.LocalAdjustments;
using GARTARO.ResharperAnnotations;

namespace GARTARO.C1.ViewModels.Tools.LocalAdjustments.Layers
{
  public abstract class CoreLayerViewModelBase<TSettings> : ViewModelBase,
    ILayerViewModel,
    IChangeableTypeLayerViewModel,
    IDisposable where TSettings : ILayerViewModelSettings
  {
    private readonly ICoreLocalAdjustmentsLayerTypeSpecific m_coreLayer;
    private string m_name;
    private bool m_isEnabled;
    private bool m_hasLumaMask;
    private LocalAdjustmentsMask.GeneratedMaskContentsType m_generatedMaskContents;

    public event Action? LayerTypeChanged;

    public abstract bool CanAddLuma { get; }

    public string Name
    {
      get => m_name;
      set
      {
        // Nothing happens unless the view value changed. The extra core comparison skips writing
        // back a name that just came from the core through OnLayerPropertyChanged.
        if (!NotifyIfValueChanged(value, ref m_name)) return;
        if (m_coreLayer.LayerName != value)
        {
          m_coreLayer.LayerName = value;
        }
      }
    }

    public bool IsEnabled
    {
      get => m_isEnabled;
      set
      {
        if (!NotifyIfValueChanged(value, ref m_isEnabled)) return;
        if (m_coreLayer.LayerEnabled != value)
        {
          m_coreLayer.LayerEnabled = value;
        }
      }
    }

    public bool HasLumaMask
    {
      get => m_hasLumaMask;
      // HasLumaMask and GeneratedMaskContents are one-way: they are set from the core layer and
      // never written back.
      set => NotifyIfValueChanged(value, ref m_hasLumaMask);
    }

    public LocalAdjustmentsMask.GeneratedMaskContentsType GeneratedMaskContents
    {
      get => m_generatedMaskContents;
      set => NotifyIfValueChanged(value, ref m_generatedMaskContents);
    }

    public bool IsEditable { get; }

    public CoreCloneMethod CloneMethod { get; }

    public bool CanReorder { get; }

    protected CoreLayerViewModelBase(
      [NotNull] ICoreLocalAdjustmentsLayerTypeSpecific argLayer, CoreCloneMethod argCloneMethod,
      bool argIsEditable = true, bool argCanReorder = true) : base()
    {
      m_coreLayer = argLayer;
      // Name and enabled state go straight into their fields so construction doesn't write to the
      // core layer. The mask values go through setters that only notify.
      m_name = argLayer.LayerName;
      HasLumaMask = argLayer.HasLumaMask;
      GeneratedMaskContents = argLayer.GeneratedMaskContents;
      m_isEnabled = argLayer.LayerEnabled;
      IsEditable = argIsEditable;
      CanReorder = argCanReorder;
      CloneMethod = argCloneMethod;

      // If the layer doesn't implement INotifyPropertyChanged, all values keep their construction
      // snapshot.
      if (argLayer is INotifyPropertyChanged notifyPropertyChanged)
      {
        notifyPropertyChanged.PropertyChanged += Layer_PropertyChanged;
      }
    }

    public bool IsMatching(ILayerViewModelSettings argLayerSettings)
    {
      // Matching is by settings type only. For example, HealRepairLayerViewModelSettings matches
      // when TSettings is that type.
      return argLayerSettings is TSettings;
    }

    private void Layer_PropertyChanged(object? argSender, PropertyChangedEventArgs argE)
    {
      OnLayerPropertyChanged(argE.PropertyName ?? string.Empty);
    }

    private void OnLayerPropertyChanged(string argPropertyName)
    {
      switch (argPropertyName)
      {
        // The core layer reports its enabled state under "Enabled", not under the view model's
        // property name.
        case "Enabled":
          IsEnabled = m_coreLayer.LayerEnabled;
          break;
        case nameof(Name):
          Name = m_coreLayer.LayerName;
          break;
        case nameof(ICoreLocalAdjustmentsLayerProperties.HasLumaMask):
          HasLumaMask = m_coreLayer.HasLumaMask;
          break;
        case nameof(ICoreLocalAdjustmentsLayerProperties.GeneratedMaskContents):
          GeneratedMaskContents = m_coreLayer.GeneratedMaskContents;
          break;
        case nameof(ICoreLocalAdjustmentsLayerProperties.LayerOpacity):
          // Opacity is forwarded only when the subclass is a masked layer view model, such as a
          // repair layer.
          if (this is IMaskedLayerViewModel maskedLayerViewModel)
          {
            maskedLayerViewModel.LayerOpacity = m_coreLayer.LayerOpacity;
          }

          break;
        case nameof(CloneMethod):
          // Maps the core layer's current method to settings. For example, a view model built for
          // Clone whose core now reports Heal gets HealRepairLayerViewModelSettings, which doesn't
          // match, so the event fires. Unknown methods throw ArgumentException from the factory.
          ILayerViewModelSettings layerSettings = LayerViewModelSettingsFactory.CreateFromCloneMethod(m_coreLayer.Method);
          if (!IsMatching(layerSettings)) LayerTypeChanged?.Invoke();
          break;
      }
    }

    /// <summary>
    /// Only removes the PropertyChanged handler; a second call removes nothing.
    /// </summary>
    public void Dispose()
    {
      if (m_coreLayer is {} layer)
      {
        if (layer is INotifyPropertyChanged notifyPropertyChanged)
        {
          notifyPropertyChanged.PropertyChanged -= Layer_PropertyChanged;
        }
      }
    }
  }
}
