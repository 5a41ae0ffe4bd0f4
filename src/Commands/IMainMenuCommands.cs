namespace GARTARO.C1.ViewModels.Commands;

/// <summary>
/// Commands that can be found in the "Help" menu of the main CO window (Win) / top bar items (Mac).
/// </summary>
public interface IMainMenuCommands
{
    /// <summary>
    /// These commands are not an ICommands group; they are reached from the main menu rather than
    /// through ICustomCommands.
    /// </summary>
    Command LicenseInfo { get; }
    Command ViewSoftwareLicense { get; }
    Command OpenShop { get; }
    Command OpenResourceHub { get; }
    Command Help { get; }
    Command OverlayHelp { get; }
    Command ProductUpdate { get; }
    Command ContactSupport { get; }
    Command ReportBug { get; }
    Command About { get; }

    /// <summary>
    /// Undo, Redo, Preferences and Filter also sit here so the main menu can bind them without the
    /// custom command set.
    /// </summary>
    Command Undo { get; }
    Command Redo { get; }
    Command Preferences { get; }
    Command KeyboardShortcuts { get; }
    /// <summary>
    /// A Filter command also lives in IBrowserSearchFilterCommands.
    /// </summary>
    Command Filter { get; }
}
