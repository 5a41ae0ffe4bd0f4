using GARTARO.C1.Core.Interfaces.Commands;

namespace GARTARO.C1.ViewModels.Commands
{
    /// <summary>
    /// Interface for Menu items which select multiple images and generate mutliple commands.
    /// This interface extends the ICommand interface, which means that existing
    /// command bindings (ToolStripMenuItem etc) will continue to work, but will need
    /// to be retargeted to use the new events.
    /// </summary>
    public interface IEditMultipleCommand : IShortcutCommand
    {
        /// <summary>
        /// Returns true the command allowed to be run at the current program capabilities.
        /// </summary>
        bool AllowedToRunAtCurrentProgramCapabilities { get; }

        /// <summary>
        /// Gets/sets the Affects value. The current value determines which of the
        /// MenuItems properties and events will be in use. (NB Might not return the
        /// underlying value in all cases. The Filter and some Selection commands are
        /// always EditImagesCommand, return None when Affects is None.)
        /// </summary>
        Command.AffectsEnum Affects { get; set; }

        /// <summary>
        /// Event for updating commands
        /// </summary>
        event EditMultipleCommandEventHandler OnUpdateMultiple;

        /// <summary>
        /// Event for executing commands
        /// </summary>
        event EditMultipleCommandEventHandler OnExecuteMultiple;
    }

}
