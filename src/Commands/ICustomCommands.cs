/*
 * Gathers the application's command groups into one object and adds the key binding layer that
 * maps keyboard keys to commands. Groups are reached through properties such as WindowCommands or
 * RateCommands, and two standalone commands sit beside them. Besides ordinary key bindings, it
 * tracks speed edit shortcuts and advanced command shortcuts. These can be listed, checked for
 * conflicts with a key, reset from stored data or cleared. ProcessKeys is the entry point for a
 * key press: it finds a bound command and runs the first match, and an optional predicate can stop
 * it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Windows.Forms;
using GARTARO.AppCore.Interfaces;
using GARTARO.C1.Core;
using GARTARO.C1.Framework;
using GARTARO.C1.Framework.Collections;
using GARTARO.C1.ViewModels.Commands.Implementation;
using GARTARO.C1.ViewModels.Windows.ExternalViewer;

namespace GARTARO.C1.ViewModels.Commands;

/// <summary>
/// Interface limits dependency of Command class to custom commands
/// </summary>
public interface ICustomCommands
{
    /// <summary>
    /// A user-selectable name for this set of commands.
    /// </summary>
    string SetName { get; set; }

    IWindowCommands WindowCommands { get; }
    IViewerViewMenuCommands ViewerViewMenuCommands { get; }
    ISelectionCommands SelectionCommands { get; }
    IAdvertisedCommands AdvertisedCommands { get; }
    IToolbarToggleCommands ToolbarToggleCommands { get; }
    IBrowserZoomCommands BrowserZoomCommands { get; }
    IBrowserHideImagesCommands BrowserHideImagesCommands { get; }
    IBrowserLabelsCommands BrowserLabelsCommands { get; }
    IBrowserToggleExpandCommands BrowserToggleExpandCommands { get; }
    IBrowserSearchFilterCommands BrowserSearchFilterCommands { get; }
    IViewerBackgroundColorCommands ViewerBackgroundColorCommands { get; }
    IViewerToggleCommands ViewerToggleCommands { get; }
    IViewerZoomCommands ViewerZoomCommands { get; }
    IWorkspaceCommands WorkspaceCommands { get; }
    ICompareVariantCommands CompareVariantCommands { get; }
    IRenameCommands RenameCommands { get; }
    IRateCommands RateCommands { get; }
    IColorTagCommands ColorTagCommands { get; }
    IImportCounterCommands ImportCounterCommands { get; }
    Command ChangeCaptureTime { get; }
    Command ToggleFaceFocusPanel { get; }
    IEnumerable GetCommands();
    IEnumerable<Command> GetMatchingCommands(Predicate<Command> argPredicate);
    /// <summary>
    /// Returns every command that clashes with the given key, whereas GetFirstCommandForShortcut
    /// below yields a single command or null.
    /// </summary>
    IList<Command> GetAllShortcutConflicts(Keys argFormsKey);
    Command? GetFirstCommandForShortcut(Keys argKeys);
    IEnumerable<SpeedEditShortcut> GetSpeedEditShortcuts();
    IEnumerable<SpeedEditShortcut> GetAllConflictingSpeedEditShortcuts(Keys argFormsKey);
    void AddAdvancedCommandShortcut(AdvancedCommandShortcut argShortcut);
    void RemoveAdvancedCommandShortcut(AdvancedCommandShortcut argShortcut);
    ObservableCollectionList<AdvancedCommandShortcut> GetAdvancedCommandShortcuts();
    void ResetAndApplyAdvancedCommandShortcuts(IEnumerable<SerializedAdvancedCommandShortcut> argSerializedAdvancedCommandShortcuts, bool argIsDefaultSet);


    /// <summary>
    /// Each pair maps a string to an int key value.
    /// </summary>
    void UpdateCommandsKeys(List<KeyValuePair<string, int>> argCommandsKeyPairs);

    void ClearAllKeyBindings();
    void ClearAllKeyBindingsExtra();
    
    void ResetAndApplySpeedEditCommandsKeys(Dictionary<string, int> argSpeedEditKeyValuePairs);

    void SetKeyBinding(Keys argKey, Command argCommand);
    /// <summary>
    /// The list overload binds several keys to the same command.
    /// </summary>
    void SetKeyBinding(IList<Keys> argKeys, Command argCommand);

    void SetSpeedEditKeyBinding(Keys argKey, SpeedEditShortcut argShortcut);

    void RegisterOnSetNameChanged(Action argCallback);

    /// <summary>
    /// Reads the list of keys and looks for bound commands. 
    /// Immediately executes the first bound command.
    /// </summary>
    /// <param name="argKeys"></param>
    /// <param name="argMayCommandBeRun"></param>
    /// <returns>Returns true if we found a command.</returns>
    bool ProcessKeys(Keys argKeys, Func<Command, bool> argMayCommandBeRun = null);
}
