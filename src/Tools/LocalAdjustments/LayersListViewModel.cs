/*
 * Keeps a view-side list of local adjustment layers in step with an engine-side layer collection,
 * and turns list actions into engine calls. The cached list holds one item per engine layer, in
 * reverse of the engine's ascending order, plus a background item. LayerKeyTranslator converts
 * between these view indices and engine indices, using the count of engine layers plus one. Engine
 * events for layer and selection changes go through the main-thread dispatcher into
 * UpdateLayersListFromCore and UpdateSelectedIndexFromCore, which rebuild the items or update the
 * selected view index and raise the dependent notifications. Editing methods check
 * AreLayersEditable first and log a debug failure when it is off.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using GARTARO.ResharperAnnotations;
using GARTARO.C1.Core.ModelEntities;
using GARTARO.C1.Framework;
using GARTARO.C1.Framework.Messaging;
using GARTARO.C1.ImageCoreWrapper.LocalAdjustments;
using GARTARO.C1.ViewModels.ExtensionMethods;
using GARTARO.C1.ViewModels.Menu;
using GARTARO.C1.ViewModels.Tools.LocalAdjustments.Core;
using GARTARO.C1.ViewModels.Tools.LocalAdjustments.Layers;

namespace GARTARO.C1.ViewModels.Tools.LocalAdjustments
{
    public class LayersListViewModel : ViewModelBase, ILayersListViewModel
    {
        /// <summary>
        /// Receives a LayerChangedMessage when the engine moves the selection onto a non-background
        /// layer.
        /// </summary>
        private readonly IMessageBus m_globalBus;
        [NotNull] private readonly ILocalAdjustmentsLayersAdapter m_coreLayers;
        private readonly ILayerViewModelFactory m_layerViewModelFactory;

        /// <summary>
        /// Replaced as a whole by SetLayersMenu, so bindings must re-read the property after its
        /// change notification.
        /// </summary>
        private ObservableCollection<IMenuItemViewModel> m_layersMenuItems = new();

        private bool m_areLayersEditable;
        private bool m_isDraggingLayer;
        /// <summary>
        /// While true, SetSelectedLayerIndex ignores every call that is not forced, so selection
        /// writes made during a list replacement or a selection reset do not reach the engine.
        /// </summary>
        private bool m_ignoreSetSelectedLayerIndex;
        /// <summary>
        /// View index of the selected item; -1 means nothing is selected, and it is also the
        /// transient value used to force the view to refresh its selection.
        /// </summary>
        private int m_selectedLayerIndex = -1;
        private bool m_isBackgroundSelected;
        /// <summary>
        /// Backs LayersList; its background item is created once in the constructor and is kept
        /// across rebuilds by the KeepBackground calls.
        /// </summary>
        private readonly ObservableLayersListWithBackground m_cachedLayersWithBackground;
        private Func<bool> m_isOkToRasterize;
        
        public bool IsBackgroundSelected
        {
            get => m_isBackgroundSelected;
            set
            {
                // Editability and enabled state both depend on whether the background is selected,
                // so they are re-raised only when the value really changes.
                if (!NotifyIfValueChanged(value, ref m_isBackgroundSelected)) return;
                OnPropertyChanged(nameof(SelectedLayerEditable));
                OnPropertyChanged(nameof(SelectedLayerEnabled));
            }
        }

        public ObservableCollection<LayerListItemViewModel> LayersList => m_cachedLayersWithBackground;

        public ObservableCollection<IMenuItemViewModel> LayersMenuItems => m_layersMenuItems;

        public bool IsContextMenuOpened { get; set; }

        public bool IsDraggingLayer
        {
            get => m_isDraggingLayer;
            set
            {
                // Raised on every assignment, even when the value is unchanged.
                m_isDraggingLayer = value;
                OnPropertyChanged(nameof(IsDraggingLayer));
            }
        }

        public int SelectedLayerIndex
        {
            get => m_selectedLayerIndex;
            set => SetSelectedLayerIndex(value);
        }

        public bool AreLayersEditable
        {
            get => m_areLayersEditable;
            // Only the stored flag and its notification change here; the editing methods below
            // read it before calling the engine.
            set => NotifyIfValueChanged(value, ref m_areLayersEditable);
        }

        public bool SelectedLayerEditable => !IsBackgroundSelected;
        
        /// <summary>
        /// Reads the item at the selected index directly; a background selection or -1
        /// short-circuits to false before the indexer runs.
        /// </summary>
        public bool SelectedLayerEnabled =>
            !IsBackgroundSelected &&
            m_selectedLayerIndex >= 0 &&
            LayersList[m_selectedLayerIndex].Layer.IsEnabled;

        /// <summary>
        /// Same guards as SelectedLayerEnabled: false for the background or with no selection.
        /// </summary>
        public bool CanAddLuma => !IsBackgroundSelected &&
                                  m_selectedLayerIndex >= 0 &&
                                  LayersList[m_selectedLayerIndex].Layer.CanAddLuma;

        /// <summary>
        /// Yields None for the background or for no selection; an index past the end of LayersList
        /// is logged and also yields None instead of throwing.
        /// </summary>
        public CoreCloneMethod CloneMethod
        {
            get
            {
                if (IsBackgroundSelected || m_selectedLayerIndex == -1)
                    return CoreCloneMethod.None;

                var layerItem = LayersList.ElementAtOrDefault(m_selectedLayerIndex);
                if (layerItem != null)
                    return layerItem.Layer.CloneMethod;
                
                Log.LogLineApplication($"Unexpected selected layer index - '{m_selectedLayerIndex}', layers count is '{LayersList.Count}'");
                return CoreCloneMethod.None;
            }
        }

        public event Action ShowFeatherDialogRequested;
        public event Action ShowRefineMaskDialogRequested;
        public event Action ShowCloneHealNotAllowedWarningDialogRequested;
        public event Action ShowEditLuminosityRangeDialogRequested;
        
        public event Action SelectedLayerIndexChanged;
        
        public event Action<LayerListItemViewModel> BeginNameEditingRequested;

        /// <summary>
        /// The background item is wrapped and given drag handling before the cached list is built
        /// around it. Engine events are forwarded through argDispatchToMainThread, so list and
        /// selection updates run wherever that dispatcher runs them; the final direct
        /// UpdateLayersListFromCore fills the list from the engine's current layers.
        /// </summary>
        private LayersListViewModel([NotNull] ILocalAdjustmentsLayersAdapter argCoreLayers,
            [NotNull] ILayerViewModelFactory argLayerViewModelFactory, [NotNull] BackgroundLayerViewModel argBackground, 
            [NotNull] Action<Action> argDispatchToMainThread, 
            bool argAreLayersEditable, Func<bool> argIsOkToRasterize, 
            IMessageBus argGlobalBus)
        {
            m_globalBus = argGlobalBus;
            
            m_coreLayers = argCoreLayers;
            m_layerViewModelFactory = argLayerViewModelFactory;
            
            var backgroundVM = new LayerListItemViewModel(this, argBackground);
            RegisterListItemDragging(backgroundVM);

            m_cachedLayersWithBackground = new ObservableLayersListWithBackground(backgroundVM);
            
            m_areLayersEditable = argAreLayersEditable;
            m_isOkToRasterize = argIsOkToRasterize;
            
            m_coreLayers.LayersUpdated += () => argDispatchToMainThread(UpdateLayersListFromCore);
            m_coreLayers.SelectedLayerIndexChanged += () => argDispatchToMainThread(UpdateSelectedIndexFromCore);
            
            UpdateLayersListFromCore();
        }

        /// <summary>
        /// For use in tests; all other use cases should use DI configuration.
        /// </summary>
        public static LayersListViewModel CreateWithBackgroundLayer([NotNull] ILocalAdjustmentsLayersAdapter argCoreLayers, 
            [NotNull] BackgroundLayerViewModel argBackground, bool argAreLayersEditable, 
            Func<bool> argIsOkToRasterize, IMessageBus argGlobalBus)
        {
            // The name delegate ignores its input and returns a fixed string, and the dispatcher
            // runs each action inline, so engine events update this view model synchronously.
            var layerFactory = new LayerViewModelFactory(ls => "TEST");
            Action<Action> dispatcher = act => act();

            return CreateWithBackgroundLayer(argCoreLayers, layerFactory, argBackground, dispatcher, 
                argAreLayersEditable, argIsOkToRasterize, argGlobalBus);
        }
        
        public static LayersListViewModel CreateWithBackgroundLayer([NotNull] ILocalAdjustmentsLayersAdapter argCoreLayers,
            [NotNull] ILayerViewModelFactory argLayerViewModelFactory,
            [NotNull] BackgroundLayerViewModel argBackground, [NotNull] Action<Action> argDispatchToMainThread,
            bool argAreLayersEditable, Func<bool> argIsOkToRasterize,
            IMessageBus argGlobalBus)
        {
            return new LayersListViewModel(argCoreLayers, argLayerViewModelFactory, argBackground, argDispatchToMainThread,
                argAreLayersEditable, argIsOkToRasterize, argGlobalBus);
        }

        /// <summary>
        /// Returns layer that has current IsSelected set to true.
        /// </summary>
        public bool TryGetSelectedLayer(out LayerListItemViewModel argLayer)
        {
            return TryGetLayerByIndex(SelectedLayerIndex, out argLayer);
        }

        public LayerListItemViewModel GetLayerByIndex(int argViewIndex)
        {
            // ElementAt throws for an index outside the list rather than returning null; use
            // TryGetLayerByIndex when the index may be invalid.
            return m_cachedLayersWithBackground.ElementAt(argViewIndex);
        }

        /// <summary>
        /// Tries to get layer from the layers list, including the background layer.
        /// </summary>
        /// <param name="argViewIndex">Index of required layer in the layers list.</param>
        /// <param name="argLayer">Layer with given index or null, if index is wrong.</param>
        /// <returns>True iff argViewIndex points to an existing element of the layers list.</returns>
        public bool TryGetLayerByIndex(int argViewIndex, out LayerListItemViewModel argLayer)
        {
            // Checks bounds against the cached list, which includes the background item.
            if (argViewIndex < 0 || argViewIndex >= m_cachedLayersWithBackground.Count)
            {
                argLayer = null;
                return false;
            }
            
            argLayer = m_cachedLayersWithBackground.ElementAt(argViewIndex);
            return true;
        }
        
        /// <summary>
        /// Returns count of layers, including the background
        /// </summary>
        public int GetLayersWithBackgroundCount()
        {
            // Counted from the engine rather than from LayersList, so it reflects engine state
            // even before a dispatched rebuild has updated the cached items.
            return m_coreLayers.GetCount() + 1;
        }

        public int GetBackgroundIndex()
        {
            // Derived from the total count on each call rather than stored.
            return LayerKeyTranslator.GetBackgroundViewIndex(GetLayersWithBackgroundCount());
        }

        public int GetLayerIndex(LayerListItemViewModel argLayerListItem)
        {
            return LayersList.IndexOf(argLayerListItem);
        }

        public bool IsNoLayerSelected()
        {
            // Compares against the background index, so a value of -1 does not count as no layer
            // selected here.
            return m_selectedLayerIndex == GetBackgroundIndex();
        }

        public void RequestShowFeatherDialog()
        {
            if (!AreLayersEditable)
            {
                Log.LogLineAndDebugFail("Trying to RequestShowFeatherDialog when layers are not editable");
                return;
            }
            
            // Only raises the event; the dialog is shown by whatever handles
            // ShowFeatherDialogRequested.
            ShowFeatherDialogRequested?.Invoke();
        }

        public void RequestShowRefineMaskDialog()
        {
            if (!AreLayersEditable)
            {
                Log.LogLineAndDebugFail("Trying to RequestShowRefineMaskDialog when layers are not editable");
                return;
            }
            
            ShowRefineMaskDialogRequested?.Invoke();
        }
        
        public void RequestShowCloneHealNotAllowedWarningDialog()
        {
            // No layer editability check needed
            ShowCloneHealNotAllowedWarningDialogRequested?.Invoke();
        }

        public void ShowEditLuminosityRangeDialog()
        {
            if (!AreLayersEditable)
            {
                Log.LogLineAndDebugFail("Trying to ShowEditLuminosityRangeDialog when layers are not editable");
                return;
            }
            ShowEditLuminosityRangeDialogRequested?.Invoke();
        }

        public void RequestBeginNameEditing(int argLayerIndex)
        {
            // Out-of-range indices are dropped silently before the editability check, so they
            // never log a debug failure; the layer's own IsEditable must also hold before the
            // event is raised.
            if (argLayerIndex < 0 || argLayerIndex >= LayersList.Count)
                return;

            if (!AreLayersEditable)
            {
                Log.LogLineAndDebugFail("Trying to RequestBeginNameEditing when layers are not editable");
                return;
            }
            
            var layerItem = LayersList[argLayerIndex];
            if (!layerItem.Layer.IsEditable)
                return;

            BeginNameEditingRequested?.Invoke(layerItem);
        }

        public bool CanMoreLayersBeAdded()
        {
            // Because the count includes the background, the limit constant counts the background
            // as well.
            return GetLayersWithBackgroundCount() < LocalAdjustmentsLayerCollectionExtensions.c_maxLayersWithBackground;
        }

        /// <param name="argAddFromBackground">Place to the beginning of the list because the args event is initiated from the background</param>
        public bool TryAddNewLayer(ILayerViewModelSettings argLayerSettings, out int argNewLayerIndex,
            bool argAddFromBackground = false)
        {
            // Set before any check, so callers see -1 on every failure path.
            argNewLayerIndex = -1;
            if (!AreLayersEditable)
            {
                Log.LogLineAndDebugFail("Trying to TryAddNewLayer when layers are not editable");
                return false;
            }
            
            bool success;
            switch (argLayerSettings)
            {
                case AdjustmentLayerViewModelSettings ls:
                    // Adjustment layers either come from the background, which ignores
                    // FillNewLayers, or are added with that fill setting.
                    success = argAddFromBackground
                        ? m_coreLayers.AddAdjustmentLayerFromBackground()
                        : m_coreLayers.AddAdjustmentLayer(ls.FillNewLayers);
                    break;
                
                case CloneRepairLayerViewModelSettings _:
                    // fillNewLayers and argAddFromBackground params are not relevant in this case
                    success = m_coreLayers.AddRepairLayer(CoreCloneMethod.Stamp);
                    break;

                case HealRepairLayerViewModelSettings _:
                    success = m_coreLayers.AddRepairLayer(CoreCloneMethod.Heal);
                    break;
                
                default:
                    // Any other settings type is rejected without touching the engine.
                    Log.LogLineAndDebugFail("Cannot create layer for settings: " + argLayerSettings.GetType().Name);
                    return false;
            }

            if (!success)
                return false;
            
            // new layer is placed at the (0) beginning of the list now, selected
            argNewLayerIndex = 0;
            return true;
        }

        /// <param name="argNewLayerIndex">Place to the index duplicated layer</param>
        public bool TryDuplicateLayer(out int argNewLayerIndex)
        {
            // No editability check is made here, and index 0 is reported even when duplication
            // fails, so callers must test the return value.
            var success = m_coreLayers.DuplicateLayer();

            // new layer is placed at the (0) beginning of the list now, selected
            argNewLayerIndex = 0;
            return success;
        }

        public void RemoveSelectedLayer()
        {
            if (IsNoLayerSelected())
                return;
            
            // Rejects an index outside the engine-based count or on the background; a value of -1
            // also ends here.
            if (m_selectedLayerIndex < 0 || m_selectedLayerIndex >= GetLayersWithBackgroundCount() ||
                m_selectedLayerIndex == GetBackgroundIndex())
            {
                return;
            }

            if (!AreLayersEditable)
            {
                Log.LogLineAndDebugFail("Trying to RemoveSelectedLayer when layers are not editable");
                return;
            }

            int deletedLayerIndex = m_selectedLayerIndex;
            // The clone method is captured before removal, so the replacement selection can prefer
            // a layer of the same kind.
            var deletedLayerCloneMethod = LayersList[deletedLayerIndex].Layer.CloneMethod;

            // Cleared while the engine removes the layer; if removal fails, the previous index is
            // put back.
            m_selectedLayerIndex = -1;
                
            // The engine removes its own selected layer, not a layer translated from the view
            // index.
            if (!m_coreLayers.RemoveLayer(m_coreLayers.GetSelectedLayerIndex()))
            {
                m_selectedLayerIndex = deletedLayerIndex; //restore old value if unsuccessful
                return;
            }

            var newLayerIndex = GetNewLayerIndexAfterDelete(deletedLayerCloneMethod);
            // Goes through the full selection path, so the engine is told about the new selection
            // and the notifications are raised.
            SetSelectedLayerIndex(newLayerIndex);
        }

        /// <returns>Searches layer with the same tool (CloneMethod) as the removed one; from the beginning of the list.
        /// Returns just the first one it finds. If not found then it returns background layer. The new list may not contain the other layers of the same CloneMethod.</returns>
        public int GetNewLayerIndexAfterDelete(CoreCloneMethod argMethod)
        {
            // Example: with items Stamp (enabled) at 0, Heal (disabled) at 1 and Heal (enabled) at
            // 2, a Heal search skips 1 and returns 2, a Stamp search returns 0, and a method with
            // no enabled match yields the background index.
            for (int index = 0; index < LayersList.Count; index++)
            {
                var layer = LayersList[index];
                if (layer.Layer.CloneMethod == argMethod && layer.Layer.IsEnabled)
                    return index;
            }
            
            return GetBackgroundIndex();
        }
        
        /// <param name="argFromViewIndex">Zero based view layer index</param>
        /// <param name="argToViewIndex">Zero based view layer index</param>
        public void MoveLayer(int argFromViewIndex, int argToViewIndex)
        {
            // Negative indices throw before the editability check, while too-large ones are
            // checked only after it and after the equal-index shortcut.
            if (argFromViewIndex < 0 || argToViewIndex < 0)
                throw new IndexOutOfRangeException($"Indices has to be 0 or positive when {nameof(MoveLayer)}(). From: '{argFromViewIndex}' To: '{argToViewIndex}'");
            
            if (!AreLayersEditable)
            {
                Log.LogLineAndDebugFail("Trying to MoveLayer when layers are not editable");
                return;
            }

            if (argFromViewIndex == argToViewIndex)
                return;

            var count = GetLayersWithBackgroundCount();
            if (argFromViewIndex >= count || argToViewIndex >= count)
                throw new IndexOutOfRangeException($"Indices has to be less than count of layers: '{count}' when {nameof(MoveLayer)}(). From: '{argFromViewIndex}' To: '{argToViewIndex}'");

            var backgroundIndex = GetBackgroundIndex();
            // The background item has no engine counterpart, so it can be neither source nor
            // target.
            if (argFromViewIndex == backgroundIndex)
                throw new ArgumentException("Background layer cannot be moved");
            
            if (argToViewIndex == backgroundIndex)
                throw new ArgumentException("Layer cannot be moved to background");

            // Both indices are translated with the same pre-move count, since a move does not
            // change the number of layers.
            int strippedFrom = LayerKeyTranslator.FromViewToCoreIndex(count, argFromViewIndex);
            int strippedTo = LayerKeyTranslator.FromViewToCoreIndex(count, argToViewIndex);
            
            if (!m_coreLayers.MoveLayer(strippedFrom, strippedTo))
                return;
            
            // After a successful move, the moved layer becomes the engine's selection at its new
            // engine index.
            m_coreLayers.SetSelectedLayerIndex(strippedTo);
        }
        
        public void SetLayersMenu(ObservableCollection<IMenuItemViewModel> argLayersMenuItems)
        {
            // The property returns this field, so the notification makes bindings fetch the new
            // collection.
            m_layersMenuItems = argLayersMenuItems;
            OnPropertyChanged(nameof(LayersMenuItems));
        }
        
        #region Mask controls

        public bool CopyMaskFromOtherAdjustmentLayer(int argSourceLayerViewIndex, int argTargetLayerViewIndex)
        {
            if (!AreLayersEditable)
            {
                Log.LogLineAndDebugFail("Trying to CopyMaskFromOtherAdjustmentLayer when layers are not editable");
                return false;
            }
            
            var count = GetLayersWithBackgroundCount();
            // Indices are translated without a range check here; the engine decides whether they
            // are acceptable and reports through the return value.
            return m_coreLayers.CopyMaskFromOtherAdjustmentLayer(
                LayerKeyTranslator.FromViewToCoreIndex(count, argSourceLayerViewIndex),
                LayerKeyTranslator.FromViewToCoreIndex(count, argTargetLayerViewIndex));
        }
        
        public bool FillMask(int argLayerViewIndex)
        {
            if (!AreLayersEditable)
            {
                Log.LogLineAndDebugFail("Trying to FillMask when layers are not editable");
                return false;
            }
            
            var count = GetLayersWithBackgroundCount();
            return m_coreLayers.FillMask(LayerKeyTranslator.FromViewToCoreIndex(count, argLayerViewIndex));
        }
        
        public bool ClearMask(int argLayerViewIndex)
        {
            if (!AreLayersEditable)
            {
                Log.LogLineAndDebugFail("Trying to ClearMask when layers are not editable");
                return false;
            }
            
            var count = GetLayersWithBackgroundCount();
            return m_coreLayers.ClearMask(LayerKeyTranslator.FromViewToCoreIndex(count, argLayerViewIndex));
        }
        
        public bool InvertMask(int argLayerViewIndex)
        {
            if (!AreLayersEditable)
            {
                Log.LogLineAndDebugFail("Trying to InvertMask when layers are not editable");
                return false;
            }
            
            var count = GetLayersWithBackgroundCount();
            return m_coreLayers.InvertMask(LayerKeyTranslator.FromViewToCoreIndex(count, argLayerViewIndex));
        }

        public bool RasterizeMask(int argLayerViewIndex)
        {
            if (!AreLayersEditable)
            {
                Log.LogLineAndDebugFail("Trying to RasterizeMask when layers are not editable");
                return false;
            }
            
            var count = GetLayersWithBackgroundCount();
            return m_coreLayers.RasterizeMask(LayerKeyTranslator.FromViewToCoreIndex(count, argLayerViewIndex));
        }

        #endregion

        /// <summary>
        /// Only way to force-notify the view that the SelectedLayer has changed
        /// </summary>
        /// <param name="argViewIndex">index of layer in LayersList</param>
        public void SetSelectedLayerIndexWithNotification(int argViewIndex)
        {
            // The forced call bypasses both the ignore flag and the unchanged-index shortcut, so
            // the engine is asked again and the notifications are raised.
            SetSelectedLayerIndex(argViewIndex, argForceNotify: true);
        }

        /// <summary>
        /// Maps each of the three settings types to its engine clone method; any other type throws
        /// ArgumentException.
        /// </summary>
        private static CoreCloneMethod TranslateFromSettingsToCloneMethod(ILayerViewModelSettings argLayerSettings)
        {
            switch (argLayerSettings)
            {
                case AdjustmentLayerViewModelSettings _:
                    return CoreCloneMethod.None;

                case CloneRepairLayerViewModelSettings _:
                    return CoreCloneMethod.Stamp;

                case HealRepairLayerViewModelSettings _:
                    return CoreCloneMethod.Heal;
                
                default:
                    throw new ArgumentException("No CoreCloneMethod defined for: " + nameof(argLayerSettings));
            }
        }
        
        /// <summary>
        /// Non-forced calls are ignored while m_ignoreSetSelectedLayerIndex is set. A valid index
        /// equal to the current one returns early unless forced. Any other valid index is
        /// translated and sent to the engine, and if the engine refuses, the background becomes the
        /// selection. For example, with three items and index 1 selected, setting 1 does nothing,
        /// setting 2 asks the engine, and forcing 1 asks again.
        /// </summary>
        private void SetSelectedLayerIndex(int argValue, bool argForceNotify = false)
        {
            if (m_ignoreSetSelectedLayerIndex && !argForceNotify)
                return;

            int viewIndex = argValue;
            // An out-of-range value, including -1 from the view clearing its selection, falls back
            // to the background without calling the engine.
            if (viewIndex < 0 || viewIndex >= GetLayersWithBackgroundCount())
            {
                m_selectedLayerIndex = GetBackgroundIndex();
                UpdateIsBackgroundSelected();
                NotifySelectedLayerIndexChanged();
                return;
            }

            if (viewIndex == m_selectedLayerIndex && !argForceNotify)
                return;
            
            var coreIndex = LayerKeyTranslator.FromViewToCoreIndex(GetLayersWithBackgroundCount(), viewIndex);
            var success = m_coreLayers.SetSelectedLayerIndex(coreIndex);
            // A refused selection still raises notifications, so the view snaps back to the
            // background.
            m_selectedLayerIndex = success ? viewIndex : GetBackgroundIndex();

            UpdateIsBackgroundSelected();
            NotifySelectedLayerIndexChanged();
        }
        
        private void UpdateIsBackgroundSelected()
        {
            // Assigning through the property raises the dependent editability notifications only
            // on a real change.
            IsBackgroundSelected = m_selectedLayerIndex == GetBackgroundIndex();
        }

        private void UpdateLayersListFromCore()
        {
            // Handlers are detached from every old item, including the background when its Layer
            // is set, so replaced view models stop triggering this object.
            foreach (var layerItem in m_cachedLayersWithBackground)
            {
                if (layerItem.Layer != null)
                    layerItem.Layer.PropertyChanged -= Layer_PropertyChanged;
                
                // unsubscribe old
                if (layerItem.Layer is IChangeableTypeLayerViewModel changeableLayerViewModel)
                    changeableLayerViewModel.LayerTypeChanged -= UpdateLayersListFromCore;
            }

            // The engine's ascending order is reversed, so the highest engine layer comes first in
            // the view.
            var coreLayersReversed = m_coreLayers.GetLayersOrderedAscending().Reverse().ToArray();
            if (coreLayersReversed.Length == 0)
            {
                // With no engine layers, the view's selection is reset, the index is set to 0, and
                // the cached items are cleared down to the background.
                ForceViewToResetSelection();
                m_selectedLayerIndex = 0;
                m_cachedLayersWithBackground.ClearKeepBackground();
                NotifySelectedLayerIndexChanged();
                UpdateIsBackgroundSelected();
                return;
            }

            var localVMs = new System.Collections.Generic.List<LayerListItemViewModel>();
            
            foreach (var coreLayer in coreLayersReversed)
            {
                // Settings are derived from each engine layer's clone method.
                var layerViewModelSettings = LayerViewModelSettingsFactory.CreateFromCloneMethod(coreLayer.Method);

                var layerViewModel = m_layerViewModelFactory.Create(coreLayer, layerViewModelSettings);
                
                // Each new layer view model forwards IsEnabled and IsEditable changes, and a layer
                // whose type changes triggers a full rebuild, so its item is recreated with fresh
                // settings.
                layerViewModel.PropertyChanged += Layer_PropertyChanged;
                
                // subscribe to new
                if (layerViewModel is IChangeableTypeLayerViewModel changeableLayerViewModel)
                    changeableLayerViewModel.LayerTypeChanged += UpdateLayersListFromCore;
                
                var layerListItem = new LayerListItemViewModel(this, layerViewModel);
                RegisterListItemDragging(layerListItem);
                localVMs.Add(layerListItem);
            }
            
            // Selection setter calls made during the replacement are ignored, so they do not reach
            // the engine.
            m_ignoreSetSelectedLayerIndex = true;
            // Add the bg layer and replace the list
            m_cachedLayersWithBackground.ReplaceKeepBackground(localVMs);
            m_ignoreSetSelectedLayerIndex = false;
            
            // Layer selection
            var coreSelected = m_coreLayers.GetSelectedLayerIndex();
            // The selection is taken from the engine rather than kept from before the rebuild.
            var correctViewIndex = LayerKeyTranslator.FromCoreToViewIndex(GetLayersWithBackgroundCount(), coreSelected);
            
            // index matched before; force refresh
            if (m_selectedLayerIndex == correctViewIndex)
                ForceViewToResetSelection();
            
            m_selectedLayerIndex = correctViewIndex;

            NotifySelectedLayerIndexChanged();
            UpdateIsBackgroundSelected();
        }

        private void Layer_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Raised for any layer in the list, not only the selected one; the view re-reads the
            // selected-layer properties either way.
            if (e.PropertyName == "IsEnabled")
            {
                OnPropertyChanged(nameof(SelectedLayerEnabled));
            }
            if (e.PropertyName == "IsEditable")
            {
                OnPropertyChanged(nameof(SelectedLayerEditable));
                OnPropertyChanged(nameof(SelectedLayerEnabled));
            }
        }

        private void RegisterListItemDragging(LayerListItemViewModel argListItem)
        {
            // Returning false vetoes the drag while the context menu is open.
            argListItem.DragStarting += () =>
            {
                if (IsContextMenuOpened)
                    return false;
            
                IsDraggingLayer = true;
                return true;
            };
            
            argListItem.DragEnded += () => IsDraggingLayer = false;
        }

        private void UpdateSelectedIndexFromCore()
        {
            // Only this engine-driven path posts LayerChangedMessage; a selection made through
            // SetSelectedLayerIndex does not.
            var coreSelected = m_coreLayers.GetSelectedLayerIndex();
            var viewIndex = LayerKeyTranslator.FromCoreToViewIndex(GetLayersWithBackgroundCount(), coreSelected);
            if (viewIndex == m_selectedLayerIndex)
                return;
            
            m_selectedLayerIndex = viewIndex;
            UpdateIsBackgroundSelected();
            
            NotifySelectedLayerIndexChanged();

            if (!IsBackgroundSelected)
            {
                // The message carries the new layer's clone method, read after the index has been
                // updated.
                var message = new LayerChangedMessage(CloneMethod);
                m_globalBus.Post(message);
            }
        }
        
        private void ForceViewToResetSelection()
        {
            // The flag stops the view from echoing -1 back through SetSelectedLayerIndex, which
            // would otherwise select the background.
            m_ignoreSetSelectedLayerIndex = true;
            m_selectedLayerIndex = -1;
            OnPropertyChanged(nameof(SelectedLayerIndex));
            m_ignoreSetSelectedLayerIndex = false;
        }

        private void NotifySelectedLayerIndexChanged()
        {
            // Every property that depends on the selected index is raised together, followed by
            // the plain event.
            OnPropertyChanged(nameof(SelectedLayerIndex));
            OnPropertyChanged(nameof(SelectedLayerEnabled));
            OnPropertyChanged(nameof(SelectedLayerEditable));
            OnPropertyChanged(nameof(CanAddLuma));
            OnPropertyChanged(nameof(CloneMethod));
            
            SelectedLayerIndexChanged?.Invoke();
        }
        
        /// <summary>
        /// Shortcut unwrapping of layers and masks for binding
        /// </summary>
        public bool HasLuma()
        {
            // A negative index means no selection; the null-conditionals turn a missing item or
            // layer into false.
            if (m_selectedLayerIndex < 0)
                return false;

            return LayersList[m_selectedLayerIndex]?.Layer?.HasLumaMask ?? false;
        }
    }
}
