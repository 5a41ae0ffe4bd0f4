/*
 * Wraps a brush style menu item as a tree entry that shows whether its style brush is active,
 * toggles it when checked, and offers context menu items to apply it to a new layer, delete it or
 * assign a shortcut. The active layer and cursor tool are tracked through document message
 * handlers, and both they and style manager changes raise StyleChecked notices so bindings re-read
 * it. The real checks and applying are done in StyleBrushHelper. The shared shortcut list is
 * followed so the shown shortcut text stays in step, and Dispose detaches the three event handlers
 * added in the constructor.
 */
namespace GARTARO.C1.ViewModels.Styles.BrushStyles;

using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Collections.Concurrent;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Input;
using Core;
using Core.ModelEntities;
using Core.StylesSupport;
using Core.StylesSupport.Identification;
using Core.LocalAdjustments;
using Core.Messaging.ModelMessages;
using CursorTools;
using ExtensionMethods;
using Framework;
using Framework.Collections;
using Framework.Messaging;
using Localization;
using Menu;
using Commands;
using MVVM.Commands;
using GARTARO.C1.Components.Styles;

public class BrushStyleTreeStyleViewModel : ViewModelBase, IStyleTreeMenuItem, IDisposable,
    IHandleMessage<PrimaryVariantPropertyChangedMessage>, IHandleMessage<PrimaryVariantChangedMessage>,
    IHandleMessage<ActiveCursorToolChangedMessage>
{
    private bool m_variantValid;
    private readonly IBriviVelDocument m_document;
    private readonly IStyleManager m_styleManager;
    private readonly ICursorToolManager m_cursorToolManager;    
    private readonly Func<bool> m_isValidVariantSelected;
    private CommandTooltipMenuItemViewModel? m_applyToNewLayerMenuItem;
    /// <summary>
    /// The primary variant's active layer as last reported by a message; it is null until a message
    /// arrives and whenever there is no variant.
    /// </summary>
    private CoreLocalAdjustmentsLayer? m_currentLayer;
    /// <summary>
    /// Last known cursor tool, used to skip notices when a tool message repeats the same tool.
    /// </summary>
    private CursorTool? m_currentCursorTool;
    private CommandMenuItemViewModel? m_assignKeyboardShortcutMenuItem;
    private readonly Func<ObservableCollectionList<AdvancedCommandShortcut>> m_getAdvancedCommands;
    /// <summary>
    /// Snapshot of the shared shortcut list; it is fetched again after each shortcut update.
    /// </summary>
    private ObservableCollectionList<AdvancedCommandShortcut> m_advancedCommands;
    /// <summary>
    /// When false, the shortcut properties read as empty and no shortcut menu item is built.
    /// </summary>
    private readonly bool m_hasAdvancedKeys;
    private string m_assignedShortcut = string.Empty;
    private Keys? m_assignedShortcutKeys;
    public BrushStyleTreeStyleViewModel(BrushStyleMenuItemViewModel argStyleMenuItem,
                                        IBriviVelDocument argDocument, 
                                        IStyleManager argStyleManager,
                                        ICursorToolManager argCursorToolManager,
                                        Func<bool> argIsValidVariantSelected,
                                        bool argIsBuiltIn,
                                        bool argShowLayerMenuItems,
                                        Func<ObservableCollectionList<AdvancedCommandShortcut>> argGetAdvancedCommands,
                                        bool argHasAdvancedKeys)
    {
        BrushStyleMenuItemViewModel = argStyleMenuItem;
        // Lets the checkmark follow the style being applied elsewhere; the handler is detached in
        // Dispose.
        BrushStyleMenuItemViewModel.Style.CheckmarkChangedEvent += StyleOnCheckmarkChangedEvent;

        m_document = argDocument;
        // Registers this instance for the three message types it handles: variant property
        // changes, primary variant changes and cursor tool changes.
        m_document.MessageBus.SubscribeAll(this);

        m_styleManager = argStyleManager;
        m_cursorToolManager = argCursorToolManager;
        // Seeds the last known tool so the first tool message only notifies if the tool really
        // differs.
        m_currentCursorTool = m_cursorToolManager.Selected;

        m_isValidVariantSelected = argIsValidVariantSelected;
        m_hasAdvancedKeys = argHasAdvancedKeys;

        m_getAdvancedCommands = argGetAdvancedCommands;       
        m_styleManager.PropertyChanged += StyleManager_PropertyChanged;

        UpdateContextMenuCommand = new SimpleCommand(_ => UpdateContextMenu());
        CheckStyleCommand = new SimpleCommand(_ => StyleChecked = !StyleChecked);

        m_advancedCommands = m_getAdvancedCommands();
        m_advancedCommands.CollectionChanged += ShortcutCollectionChanged;

        // Shortcuts are matched by the string form of the style UUID in CommandItem, and the first
        // match supplies the primary keys. The fields are set directly because nothing is bound
        // yet.
        var assignedShortcut = m_advancedCommands.FirstOrDefault(a => a.CommandItem ==BrushStyleMenuItemViewModel.Style.UUID.ToString());
        if (assignedShortcut != null)
        {
            m_assignedShortcut = Commands.CommandBinding.ShortcutToText(assignedShortcut.PrimaryShortcutKeys);
            m_assignedShortcutKeys = assignedShortcut.PrimaryShortcutKeys;
        }
        // Runs last so the shortcut snapshot is already loaded when the shortcut menu item text is
        // chosen.
        GenerateContextMenuItems(argIsBuiltIn, argShowLayerMenuItems);
    }
  
    /// <summary>
    /// For each removed or replaced item, the shown shortcut is reset to the text for Keys.None if
    /// no command with that CommandItem remains in a fresh fetch. This style's entry is then looked
    /// up again, so a shortcut that still exists is shown once more.
    /// </summary>
    private void ShortcutCollectionChanged(object? argSender, NotifyCollectionChangedEventArgs argE)
    {
        if (argE.OldItems != null)
        {
            foreach (var oldItem in argE.OldItems)
            {
                var changedCommand = oldItem as AdvancedCommandShortcut;
                if (m_getAdvancedCommands().FirstOrDefault(a => a.CommandItem == changedCommand?.CommandItem) == null)
                {
                    AssignedShortcut = Commands.CommandBinding.ShortcutToText(Keys.None);
                    AssignedShortcutKeys = Keys.None;
                }
            }
        }
        UpdateAdvancedCommandsAndShortcut();        
    }
    
    /// <summary>
    /// The lookup uses the snapshot held before the refetch on the last line. When no entry exists,
    /// the shown values stay as they were.
    /// </summary>
    private void UpdateAdvancedCommandsAndShortcut()
    {
        var assignedShortcut = m_advancedCommands.FirstOrDefault(a => a.CommandItem ==BrushStyleMenuItemViewModel.Style.UUID.ToString());
        if (assignedShortcut != null)
        {
            AssignedShortcut = Commands.CommandBinding.ShortcutToText(assignedShortcut.PrimaryShortcutKeys);
            AssignedShortcutKeys = assignedShortcut.PrimaryShortcutKeys;
        }
        m_advancedCommands = m_getAdvancedCommands();
    }
    
    /// <summary>
    /// Any property name triggers the notice, because IsStyleBrushApplied reads
    /// ActiveBrushableStyle from the manager.
    /// </summary>
    private void StyleManager_PropertyChanged(object? sender, System.ComponentModel.PropertyChangedEventArgs e)
    {
        OnPropertyChanged(nameof(StyleChecked));        
    }
    
    /// <summary>
    /// MemberNotNull tells the compiler that the apply menu item is set once this returns, which
    /// covers the non-null use that follows in the constructor.
    /// </summary>
    [MemberNotNull(nameof(m_applyToNewLayerMenuItem))]
    private void GenerateContextMenuItems(bool argIsBuiltIn, bool argShowLayerMenuItems)
    {
        m_applyToNewLayerMenuItem = new CommandTooltipMenuItemViewModel(
            Localize.STYLE_BRUSHES_APPLY_NEW_LAYER,
            ApplyToNewLayer
        );

        // The apply item is always created so UpdateContextMenu can update it, but it is only
        // shown when layer items are requested.
        if (argShowLayerMenuItems)
            ContextMenuItems.Add(m_applyToNewLayerMenuItem);

        
        // Built-in styles get no delete entry. Each optional group starts with its own separator.
        if (!argIsBuiltIn)
        {
            ContextMenuItems.Add(new SeparatorMenuItemViewModel());
            ContextMenuItems.Add(new CommandMenuItemViewModel(Localize.STYLE_BRUSHES_DELETE_MENUITEM, DeleteStyle));
        }
        
        if (m_hasAdvancedKeys)
        {
            ContextMenuItems.Add(new SeparatorMenuItemViewModel());
            // Kept in a field so UpdateContextMenu can switch its text between assign and edit.
            m_assignKeyboardShortcutMenuItem = new CommandMenuItemViewModel(GetAssignKeyboardShortcutMenuItemText(), OpenKeyboardShortcutEditor);
            ContextMenuItems.Add(m_assignKeyboardShortcutMenuItem);
        }
    }
    
    /// <summary>
    /// Gives the edit text when any shortcut in the held snapshot targets this style's UUID, and
    /// the assign text otherwise.
    /// </summary>
    private string GetAssignKeyboardShortcutMenuItemText() =>
        m_advancedCommands.Any(a => a.CommandItem ==BrushStyleMenuItemViewModel.Style.UUID.ToString())
        ? Localize.STYLES_AND_PRESETS_EDIT_SHORTCUT_MENU_ITEM 
        : Localize.STYLES_AND_PRESETS_ASSIGN_SHORTCUT_MENU_ITEM;

    public ObservableCollection<IMenuItemViewModel> ContextMenuItems { get; } = new();

    public BrushStyleMenuItemViewModel BrushStyleMenuItemViewModel { get; }
    
    public string DisplayName => BrushStyleMenuItemViewModel.DisplayName;

    public Keys? AssignedShortcutKeys
    {
        // Reads Keys.None whenever advanced keys are off, whatever value is stored.
        get => m_hasAdvancedKeys ? m_assignedShortcutKeys : Keys.None;
        protected set => NotifyIfValueChanged(value, ref m_assignedShortcutKeys);
    }
   
    public string AssignedShortcut
    {
        get => m_hasAdvancedKeys ? m_assignedShortcut : string.Empty;
        set => NotifyIfValueChanged(value, ref m_assignedShortcut);
    }

    public ICommand UpdateContextMenuCommand { get; }
    
    public ICommand CheckStyleCommand { get; }

    public bool IsVariantValid
    {
        get => m_variantValid;
        set
        {
            if (m_variantValid == value)
                return;
            
            m_variantValid = value;
            OnPropertyChanged(nameof(IsVariantValid));
        }
    }
    
    public bool StyleChecked
    {
        // Checked only when a valid variant is selected and the helper reports this style active.
        // That is true either when it is the manager's active brushable style, or when no
        // brushable style is active, the brush tool is selected and the current layer carries this
        // style's UUID.
        get => m_isValidVariantSelected() && StyleBrushHelper.IsStyleBrushApplied(m_cursorToolManager, BrushStyleMenuItemViewModel.Style, m_currentLayer, m_styleManager);
        set
        {
            // Don't allow clicking the menu item if there is no valid variant
            if (!m_isValidVariantSelected())
            {
                // trigger the UI to refresh, this prevents 'InvalidOperationExceptions'
                OnPropertyChanged(nameof(StyleChecked));
                return;
            }

            // Flips the brush on or off based on the same check the getter uses, then notifies so
            // the checkbox shows the new state.
            StyleBrushHelper.ToggleBrushStyleOnAndOff(m_styleManager, BrushStyleMenuItemViewModel.Style, m_currentLayer, m_cursorToolManager);
            OnPropertyChanged(nameof(StyleChecked));
            
            // If the click command has also been set, make sure to trigger that too
            BrushStyleMenuItemViewModel.Click?.Execute(BrushStyleMenuItemViewModel);
        }
    }
    
    public bool HasChildren => false;
    
    public bool IsBuiltIn => BrushStyleMenuItemViewModel.IsBuiltIn;
    
    /// <summary>
    /// An iterator that yields an empty sequence.
    /// </summary>
    public IEnumerable<IStyleMenuItem> Children
    {
        get
        {
            yield break;
        }
    }

    private void StyleOnCheckmarkChangedEvent(object? argSender, EventArgs argEventArgs)
    {
        // The checkmark can change due to this style being applied to the settings
        // This should make the Edit Styles menu update which of its styles gets highlighted  
        if (argSender is not IStyle style || style.StyleName != DisplayName || style.Document.Name != m_document.Name)
            return;

        // Reached only when the sender is a style with this entry's display name, in a document
        // whose name matches this one.
        OnPropertyChanged(nameof(StyleChecked));
    }

    private void ApplyToNewLayer()
    {
        StyleBrushHelper.ApplyBrushStyle(m_styleManager, BrushStyleMenuItemViewModel.Style, BrushStyleApplicationTarget.NewLayer, m_cursorToolManager);
    }
    
    private void DeleteStyle()
    {
        BrushStyleMenuItemViewModel.DeleteStyle?.Execute(BrushStyleMenuItemViewModel);
    }
    
    private void OpenKeyboardShortcutEditor()
    {
        BrushStyleMenuItemViewModel.OpenKeyboardShortcutEditor?.Execute(BrushStyleMenuItemViewModel);
    }
    
    private void UpdateContextMenu()
    {
        var currentVariant = m_document?.PrimarySelectedCollectionSelection.PrimaryVariant;

        // With no primary variant or no valid variant, the menu items keep whatever state they
        // were last given.
        if (currentVariant == null || !m_isValidVariantSelected())
            return;

        if (m_assignKeyboardShortcutMenuItem != null)
        {
            // Refreshed on each menu update because shortcuts can be assigned or removed while
            // this entry exists.
            m_assignKeyboardShortcutMenuItem.DisplayName = GetAssignKeyboardShortcutMenuItemText();
        }
        
        // Checks run in order, first whether the style can apply to a layer at all and then
        // whether there is room for one more layer. The first case that holds sets the enabled
        // state and tooltip and returns.
        var isBrushStyleApplicable = BrushStyleMenuItemViewModel.Style.IsStyleApplicableToLayer();
        if (!isBrushStyleApplicable)
        {
            m_applyToNewLayerMenuItem!.IsEnabled = false;
            // The tooltip wording depends on whether the item is a style or a preset.
            m_applyToNewLayerMenuItem.ToolTip = BrushStyleMenuItemViewModel.Style.IsStyle ?
                I18N.SETTINGS_FROM_STYLE_CANT_BE_APPLIED_TO_LAYER_STYLE :
                I18N.SETTINGS_FROM_STYLE_CANT_BE_APPLIED_TO_LAYER_PRESET;
            return;
        }

        // Enables the item again while there is room for at least one more layer.
        if (currentVariant.LocalAdjustmentsLayers.CanMoreLayersBeAdded(1))
        {
            // Clearing the tooltip removes any reason text left from an earlier update.
            m_applyToNewLayerMenuItem!.IsEnabled = true;
            m_applyToNewLayerMenuItem.ToolTip = null;
            return;
        }

        // No room for another layer, so the item is disabled and shows the maximum-layers reason.
        m_applyToNewLayerMenuItem!.IsEnabled = false;
        m_applyToNewLayerMenuItem.ToolTip = I18N.MAX_LAYERS_REACHED;
    }

    public void Dispose()
    {
        BrushStyleMenuItemViewModel.Style.CheckmarkChangedEvent -= StyleOnCheckmarkChangedEvent;
        m_styleManager.PropertyChanged -= StyleManager_PropertyChanged;
        m_advancedCommands.CollectionChanged -= ShortcutCollectionChanged;
    }
    
    /// <summary>
    /// A null variant resets the layer to null, and a notice is raised only when the layer
    /// reference actually changes.
    /// </summary>
    private void UpdateCurrentLayer(IVariant? argCurrentVariant)
    {
        var oldLayer = m_currentLayer;

        if (argCurrentVariant != null)
            m_currentLayer = argCurrentVariant.LocalAdjustmentsLayers.ActiveLayer;
        else
            m_currentLayer = null;

        if (m_currentLayer != oldLayer)
        {
            OnPropertyChanged(nameof(StyleChecked));
        }
    }
    
    public void Handle(PrimaryVariantPropertyChangedMessage argMessage)
    {
        // Only a change of the selected layer index matters here; other variant property changes
        // are ignored.
        if (argMessage.PropertyName == nameof(IBriviVelDocument.SelectedLayerIndex))
            UpdateCurrentLayer(argMessage.Variant);
    }
    
    public void Handle(PrimaryVariantChangedMessage argMessage)
    {
        // Switching the primary variant takes the new variant's active layer, or null when there
        // is none.
        UpdateCurrentLayer(argMessage.NewPrimary);
    }
    
    public void Handle(ActiveCursorToolChangedMessage argMessage)
    {
        var lastTool = m_currentCursorTool;
        m_currentCursorTool = argMessage.ActiveTool;
        // Compared with the last known tool so that repeated messages for the same tool raise no
        // notice.
        if (m_currentCursorTool != lastTool)
        {
            // Forces the stylebrush to quickly show the currently 'selected' state without having to click on it first 
            OnPropertyChanged(nameof(StyleChecked));        
        }
    }
}

/// <summary>
/// Extension helpers that decide whether a style brush is active and switch it on or off. In
/// IsStyleBrushApplied, an active brushable style on the manager takes priority over the layer and
/// tool check.
/// </summary>
public static class StyleBrushHelper
{
    public static bool IsStyleBrushApplied(this ICursorToolManager argCursorToolManager, IStyle? argStyle, CoreLocalAdjustmentsLayer? argActiveLayer, IStyleManager argStyleManager)
    {
        // While any brushable style is active, the answer is only whether it is this style,
        // whatever the tool or layer.
        if (argStyleManager.ActiveBrushableStyle != null)
            return argStyleManager.ActiveBrushableStyle == argStyle;

        // Check if we're using the selected tool and active layer for this style
        if (argActiveLayer == null || argCursorToolManager.Selected != CursorTool.LocalAdjustmentsBrush)
            return false;

        // With no active brushable style, a layer counts only if the brush tool is selected and
        // its brush style UUID equals this style's UUID.
        if (argActiveLayer.BrushStyleUUID == argStyle?.UUID)
            return true;

        return false;
    }

    public static void ApplyBrushStyle(this IStyleManager argStyleManager, IStyle argStyle, BrushStyleApplicationTarget argTarget, ICursorToolManager argCursorToolManager)
    {
        // Makes sure the local adjustments brush tool is selected before the manager's style,
        // target and selection flag are set in turn.
        if (argCursorToolManager.Selected != CursorTool.LocalAdjustmentsBrush)
        {
            argCursorToolManager.Selected = CursorTool.LocalAdjustmentsBrush;
        }

        argStyleManager.ActiveBrushableStyle = argStyle;
        argStyleManager.ApplyBrushStyle(argStyle);
        argStyleManager.BrushableStyleApplicationTarget = argTarget;
        argStyleManager.IsStyleBrushActivelySelected = true;
    }

    /// <summary>
    /// If the style is not applied, it is applied with the target of the existing layer if there is
    /// one; a null style does nothing. If it is applied, only ActiveBrushableStyle is cleared, and
    /// the tool, target and selection flag are left as they are.
    /// </summary>
    public static void ToggleBrushStyleOnAndOff(this IStyleManager argStyleManager, IStyle? argStyle, CoreLocalAdjustmentsLayer? argActiveLayer, ICursorToolManager argCursorToolManager)
    {
        if (!IsStyleBrushApplied(argCursorToolManager, argStyle, argActiveLayer, argStyleManager))
        {
            if (argStyle == null)
                return;

            ApplyBrushStyle(argStyleManager, argStyle, BrushStyleApplicationTarget.ExistingLayerIfItExists, argCursorToolManager);
        }
        else
        {
            argStyleManager.ActiveBrushableStyle = null;
        }
    }

    public static IEnumerable<IStyle> GetStylesByOrigin(IStyleManager? argStyleManager, IObservableStyleList argStyleList,
        params StyleOrigins[] argOrigins)
    {
        // A null manager or null style list yields an empty sequence, and passing no origins
        // matches nothing. The filter is lazy, so it runs only when the result is enumerated.
        return argStyleManager?
                   .Styles
                   ?.Where(s => argOrigins.Contains(s.Origin))
                   .Where(s => s != null && !argStyleList.StyleFilteredOut(s))
               ?? Enumerable.Empty<IStyle>();
    }
}
