/*
 * Backs the local adjustments tool panel. The enable flags for its buttons are computed on every
 * read from three inputs: whether any variant is selected, whether the image is read-only, and the
 * state of the selected layer in the layers list. Because the flags are not stored, every method
 * that changes an input raises PropertyChanged for each dependent flag. Add, duplicate and remove
 * requests go to the layers list, and a newly created layer becomes the selected one. Mask
 * commands go to auto-masking commands fetched when run, and the add-layer menu is built by a
 * generator that receives this instance.
 */
using GARTARO.C1.Framework.TestFrameworkServiceLocator;
using GARTARO.C1.ImageCoreWrapper.LocalAdjustments;
using GARTARO.C1.Localization;
using GARTARO.C1.ViewModels.CursorTools;
using GARTARO.C1.ViewModels.Menu;
using GARTARO.C1.ViewModels.MVVM.Commands;
using GARTARO.C1.ViewModels.Tools.LocalAdjustments.Layers;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows.Input;
using GARTARO.C1.ViewModels.CameraProfiles;
using GARTARO.C1.ViewModels.Commands;
using GARTARO.C1.Plugins.Common;



namespace GARTARO.C1.ViewModels.Tools.LocalAdjustments
{
  [TestFrameworkServiceLocatableAttribute(register: false, registerInterface: true)]
  public class LocalAdjustmentsViewModel : ToolContentViewModelBase, ILocalAdjustmentsViewModel, IAddLayersLocalAdjustmentsViewModel
  {

    /// <summary>
    /// Raised by RequestShowSettingsDialog; the view model does not open the dialog itself.
    /// </summary>
    public event Action   ShowBrushSettingsDialogRequested;

    private readonly ILayersListViewModel         m_layersViewModel;
    private readonly Func<bool>                   m_getDoesCurrentCursorToolHaveSettings;
    private bool                                  m_isAnyVariantsSelected;
    private bool                                  m_isImageReadOnly; 
    private readonly IMenuGenerator                       m_addAdjustmentLayerMenuGenerator;

    public Dictionary<string, CoreCloneMethod>    LayerTypes { get; }
    /// <summary>
    /// Calls the cursor-tool callback on every read, so a brush change needs
    /// HandleSelectedBrushChanged to refresh the button.
    /// </summary>
    public bool                                   IsSettingsButtonEnabled => m_isAnyVariantsSelected  &&  !m_isImageReadOnly && m_getDoesCurrentCursorToolHaveSettings();
    public bool                                   IsVariantSelectedAndEditable => m_isAnyVariantsSelected  &&  !m_isImageReadOnly;
    /// <summary>
    /// Example: a variant is selected, the image is writable and the layer is editable, but the
    /// layer is disabled; the result is false, and IsLumaEnabled is false too.
    /// </summary>
    public bool                                   IsLayerLocalAndEditable => m_isAnyVariantsSelected &&  !m_isImageReadOnly &&  m_layersViewModel.SelectedLayerEditable  &&  m_layersViewModel.SelectedLayerEnabled;
    public bool                                   IsLumaEnabled => IsLayerLocalAndEditable  &&  m_layersViewModel.CanAddLuma;
    public bool                                   IsRemoveButtonEnabled => m_isAnyVariantsSelected  &&  !m_isImageReadOnly  &&  m_layersViewModel.SelectedLayerEditable;
    /// <summary>
    /// Capability checks run on every read and are not cached.
    /// </summary>
    public bool                                   DoShowMagicBrush => Caps.Has(Feature.MagicBrush);
    public bool                                   DoShowAISelect => Caps.Has(Feature.AISelect);
    public ICommand                               AddAdjustmentsLayerCommand { get; }
    public ICommand                               EditLuminosity { get; }
    public ICommand                               RefineMask { get; }
    public ICommand                               MaskSubject { get; }
    public ICommand                               MaskBackground { get;}
    public ObservableCollection<ICursorToolButtonViewModel> CursorTools { get; }

    public ILayersListViewModel LayersViewModel => m_layersViewModel;
    /// <summary>
    /// Builds a new set of menu items on every read.
    /// </summary>
    public IEnumerable<IMenuItemViewModel> AddAdjustmentsLayerMenuItems => m_addAdjustmentLayerMenuGenerator.Generate();



    public LocalAdjustmentsViewModel(ILayersListViewModel argLayersViewModel, ICursorToolButtonViewModel argCursorToolButtonViewModel,
        Func<IAddLayersLocalAdjustmentsViewModel, IMenuGenerator> argAddAdjustmentLayerMenuGeneratorFactory,
        Func<bool> argGetDoesCurrentCursorToolHaveSettings,
        Func<IAutoMaskingCommands> argAutoMaskingCommands)
    {
      m_layersViewModel = argLayersViewModel;
      m_getDoesCurrentCursorToolHaveSettings = argGetDoesCurrentCursorToolHaveSettings;

      CursorTools = new ObservableCollection<ICursorToolButtonViewModel>
      {
        argCursorToolButtonViewModel
      };

      // Keyed by localized display name. Adjustment is always offered, while Clone and Heal are
      // added only when the clone-and-repair capability is present.
      LayerTypes = new Dictionary<string, CoreCloneMethod>()
      {
        {LocalAdjustmentsI18N.GetLayerTypeString(CoreCloneMethod.Adjustment), CoreCloneMethod.Adjustment},
      };
      if (Caps.Has(Feature.LocalAdjustments_CloneAndRepair))
      {
        LayerTypes.Add(LocalAdjustmentsI18N.GetLayerTypeString(CoreCloneMethod.Clone), CoreCloneMethod.Clone);
        LayerTypes.Add(LocalAdjustmentsI18N.GetLayerTypeString(CoreCloneMethod.Heal), CoreCloneMethod.Heal);
      }
      OnPropertyChanged(nameof(LayerTypes));


      // Forwards layer-list changes to the flags that depend on them, see
      // OnLayersViewModelPropertyChanges.
      m_layersViewModel.PropertyChanged += OnLayersViewModelPropertyChanges;


      AddAdjustmentsLayerCommand = new SimpleCommand(_ =>
      {
        AddLayer(new AdjustmentLayerViewModelSettings());
      });

      EditLuminosity = new SimpleCommand(_ =>
      {
        m_layersViewModel.ShowEditLuminosityRangeDialog();
      });

      RefineMask = new SimpleCommand(_ =>
      {
        m_layersViewModel.RequestShowRefineMaskDialog();
      });

      MaskSubject = new SimpleCommand(_ =>
      {
        // The factory is called on each execution, and a null result makes the command do nothing.
        argAutoMaskingCommands()?.MaskSubject.Execute();
      });

      MaskBackground = new SimpleCommand(_ =>
      {
        argAutoMaskingCommands()?.MaskBackground.Execute();
      });

      // Built last, so the generator receives an instance whose commands and layer types are
      // already set.
      m_addAdjustmentLayerMenuGenerator = argAddAdjustmentLayerMenuGeneratorFactory(this);
    }

    /// <summary>
    /// Each case raises every flag that reads the changed layer-list property. For example,
    /// SelectedLayerEditable feeds the remove button, IsLayerLocalAndEditable and IsLumaEnabled.
    /// Other property names are ignored.
    /// </summary>
    private void OnLayersViewModelPropertyChanges(object argSender, PropertyChangedEventArgs argE)
    {
      switch (argE.PropertyName)
      {
        case nameof(LayersViewModel.SelectedLayerIndex):
          OnPropertyChanged(nameof(IsLumaEnabled));
          OnPropertyChanged(nameof(IsLayerLocalAndEditable));
          break;
        case nameof(LayersViewModel.SelectedLayerEditable):
          OnPropertyChanged(nameof(IsRemoveButtonEnabled));
          OnPropertyChanged(nameof(IsLayerLocalAndEditable));
          OnPropertyChanged(nameof(IsLumaEnabled));
          break;
        case nameof(LayersViewModel.SelectedLayerEnabled):
          OnPropertyChanged(nameof(IsLayerLocalAndEditable));
          OnPropertyChanged(nameof(IsLumaEnabled));
          break;
        case nameof(LayersViewModel.CanAddLuma):
          OnPropertyChanged(nameof(IsLumaEnabled));
          break;
      }
    }

    public void HandleImageReadOnlyChanged(bool argIsImageReadOnly)
    {
      var areLayersEditable = !argIsImageReadOnly;
      // Returns early only if both the local flag and the layers list's editability already match.
      // This means a layers list that drifted out of step is still corrected.
      if(argIsImageReadOnly == m_isImageReadOnly  &&  areLayersEditable == m_layersViewModel.AreLayersEditable)
        return;

      m_isImageReadOnly = argIsImageReadOnly;
      m_layersViewModel.AreLayersEditable = areLayersEditable;
      OnPropertyChanged(nameof(IsVariantSelectedAndEditable));
      OnPropertyChanged(nameof(IsLayerLocalAndEditable));
      OnPropertyChanged(nameof(IsLumaEnabled));
      NotifyBrushSettingsButtonEnabled();
      NotifyAddRemoveButtonsEnableChanged();
    }

    public void HandleAnySelectedVariantsChanged(bool argIsAnyVariantsSelected)
    {
      if(argIsAnyVariantsSelected == m_isAnyVariantsSelected)
        return;

      m_isAnyVariantsSelected = argIsAnyVariantsSelected;
      OnPropertyChanged(nameof(IsVariantSelectedAndEditable));
      OnPropertyChanged(nameof(IsLayerLocalAndEditable));
      OnPropertyChanged(nameof(IsLumaEnabled));
      NotifyBrushSettingsButtonEnabled();
      NotifyAddRemoveButtonsEnableChanged();
    }

    public CoreCloneMethod GetSelectedLayerCloneMethod()
    {
      // With nothing selected, this returns the enum default rather than throwing.
      if (!m_layersViewModel.TryGetSelectedLayer(out var layer))
        return default;

      return layer.Layer.CloneMethod;
    }

    public bool CanMoreLayersBeAdded()
    {
      return m_layersViewModel.CanMoreLayersBeAdded();
    }

    public void RequestShowSettingsDialog() => ShowBrushSettingsDialogRequested?.Invoke();

    public void HandleSelectedBrushChanged()
    {
      NotifyBrushSettingsButtonEnabled();
    }

    public void AddLayer(ILayerViewModelSettings argLayerSettings)
    {
      // If the add is refused, for example because no more layers fit, the selection stays where
      // it was.
      if (!m_layersViewModel.TryAddNewLayer(argLayerSettings, out var index))
      {
        return;
      }

      m_layersViewModel.SetSelectedLayerIndexWithNotification(index);
    }

    public void AddLayerFromBackground()
    {
      var settings = new AdjustmentLayerViewModelSettings {FillNewLayers = true};
      // Unlike AddLayer, this asks the list to fill the new layer from the background.
      if(!m_layersViewModel.TryAddNewLayer(settings, out var index, argAddFromBackground: true))
        return;

      m_layersViewModel.SetSelectedLayerIndexWithNotification(index);
    }

    public void DuplicateLayer()
    {
      if (!m_layersViewModel.TryDuplicateLayer(out var index))
      {
        return;
      }

      m_layersViewModel.SetSelectedLayerIndexWithNotification(index);
    }

    public void RemoveSelectedLayer()
    {
      // Removing with no selection is a no-op.
      if(m_layersViewModel.IsNoLayerSelected())
        return;

      m_layersViewModel.RemoveSelectedLayer();
    }

    private void NotifyBrushSettingsButtonEnabled()
    {
      OnPropertyChanged(nameof(IsSettingsButtonEnabled));
    }

    private void NotifyAddRemoveButtonsEnableChanged()
    {
      OnPropertyChanged(nameof(IsVariantSelectedAndEditable));
      OnPropertyChanged(nameof(IsRemoveButtonEnabled));
    }
  }
}
