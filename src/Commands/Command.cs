using System;
using System.Windows.Forms;
using GARTARO.C1.ViewModels.Notification;

namespace GARTARO.C1.ViewModels.Commands
{
    /// <summary>
    /// Base of every command of the program: a named entry of a command group with a display text
    /// and the shortcut it is bound to. The program attaches the command's work to
    /// <see cref="OnExecute"/>.
    /// </summary>
    public class Command : PropertyChangedNotifier, IShortcutCommand
    {
        /// <summary>
        /// Which images a command acts on.
        /// </summary>
        public enum AffectsEnum
        {
            None
        }

        private Keys m_primaryShortcutKeys;
        private bool m_canExecute = true;

        public Command(CommandGroup argGroup, string argText, string argName)
        {
            Group = argGroup;
            Text = argText;
            Name = argName;
        }

        /// <summary>
        /// Raised by <see cref="Execute"/> while the command can execute.
        /// </summary>
        public event EventHandler? OnExecute;

        public CommandGroup Group { get; }

        /// <summary>
        /// The display text (description) of the command.
        /// </summary>
        public string Text { get; }

        /// <summary>
        /// The name that identifies the command, e.g. in the keyboard shortcut settings.
        /// </summary>
        public string Name { get; }

        /// <summary>
        /// The first key combination bound to the command; Keys.None when it has none.
        /// </summary>
        public Keys PrimaryShortcutKeys
        {
            get => m_primaryShortcutKeys;
            set => NotifyIfValueChanged(value, ref m_primaryShortcutKeys);
        }

        public bool CanExecute
        {
            get => m_canExecute;
            set => NotifyIfValueChanged(value, ref m_canExecute);
        }

        public void Execute()
        {
            if (CanExecute)
            {
                OnExecute?.Invoke(this, EventArgs.Empty);
            }
        }
    }
}
