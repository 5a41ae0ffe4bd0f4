/*
 * Represents one shortcut that binds a key combination to an item within an AdvancedCommandGroup,
 * on top of a base Command built from a group, text and name. Every property setter raises change
 * notification on assignment, so bound views refresh. IsActive and DoesTheSameThing are derived
 * from these properties.
 */
using System.ComponentModel;
using System.Windows.Forms;

namespace GARTARO.C1.ViewModels.Commands
{
    public class AdvancedCommandShortcut : Command
    {
        private AdvancedCommandGroup m_commandGroup;
        private string m_commandItem;
        private string m_commandItemText;
        private Keys m_key;

        public AdvancedCommandShortcut(CommandGroup argGroup, string argText, string argName, AdvancedCommandGroup? argAdvancedGroup = null, string argItem = null, string argItemText = null, Keys? argKey = null)
            : base(argGroup, argText, argName)
        {
            // A missing group stores the enum's default (zero) value. A missing key likewise
            // becomes Keys.None, which leaves IsActive false.
            m_commandGroup = argAdvancedGroup ?? default;
            m_commandItem = argItem;
            m_commandItemText = argItemText;
            m_key = argKey ?? default;
        }

        /// <summary>
        /// Hidden from property grids. It is true once any key other than Keys.None is assigned.
        /// </summary>
        [Browsable(false)]
        public bool IsActive => Key != Keys.None;
        public AdvancedCommandGroup CommandGroup
        {
            get => m_commandGroup;
            set
            {
                m_commandGroup = value;
                OnPropertyChanged(nameof(CommandGroup));
            }
        }

        public string CommandItem
        {
            get => m_commandItem;
            set
            {
                m_commandItem = value;
                OnPropertyChanged(nameof(CommandItem));
            }
        }

        public string CommandItemText
        {
            get => m_commandItemText;
            set
            {
                m_commandItemText = value;
                OnPropertyChanged(nameof(CommandItemText));
            }
        }

        public Keys Key
        {
            get => m_key;
            set
            {
                m_key = value;
                OnPropertyChanged(nameof(Key));
            }
        }

        /// <summary>
        /// Two shortcuts match when their item and group are equal, whatever their keys or texts.
        /// argOther must not be null.
        /// </summary>
        public bool DoesTheSameThing(AdvancedCommandShortcut argOther)
        {
            return CommandItem == argOther.CommandItem && CommandGroup == argOther.CommandGroup;
        }
    }
}
