/*
 * Keeps the observable list of advanced shortcuts and rebuilds it from either a built-in default
 * table or serialized entries. ResetAndApplyAdvancedCommandShortcuts must run first: it stores the
 * command group and the two callbacks that later adds depend on, then clears the list. Each entry
 * then goes through one helper, which names it, registers its key binding and appends it.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using GARTARO.C1.Framework.Collections;

namespace GARTARO.C1.ViewModels.Commands
{
    public class AdvancedCommandShortcuts : ObservableCollectionList<AdvancedCommandShortcut>
    {
        private CommandGroup m_commandGroup;
        private System.Action<Keys, AdvancedCommandShortcut> m_setKeyBinding;
        private System.Func<string, bool, string> m_getCommandText;

        /// <summary>
        /// The built-in set has five ApplyStyle entries on Alt+1 to Alt+5 and five SelectStyleBrush
        /// entries on Ctrl+Alt+1 to Ctrl+Alt+5. Item becomes CommandItem and ItemText the readable
        /// label.
        /// </summary>
        private readonly DefaultShortcut[] m_defaultAdvancedCommandShortcuts =
        [
            //Adjustments
            new(AdvancedCommandGroup.ApplyStyle, "feda3238-0c9b-4e99-86ce-e64858c4a06a", "Bright Contrast", Keys.Alt | Keys.D1),
            new(AdvancedCommandGroup.ApplyStyle, "68279303-cf1e-4b6f-b651-db4b576e366d", "Pastel Spring", Keys.Alt | Keys.D2),
            new(AdvancedCommandGroup.ApplyStyle, "b4eb3f4f-d460-459e-bc94-ecef93a885ce", "B&W Soft", Keys.Alt | Keys.D3),
            new(AdvancedCommandGroup.ApplyStyle, "0a30ee56-2e4f-47ec-bfb5-d2a2c9123213", "Film F400", Keys.Alt | Keys.D4),
            new(AdvancedCommandGroup.ApplyStyle, "aaeac642-ddfb-496e-8ea8-b4eac12a9da0", "Film K100", Keys.Alt | Keys.D5),
            
            //Brushes
            new(AdvancedCommandGroup.SelectStyleBrush, "0c22d681-89b4-41a3-a863-f5ee32535cf5", "Dodge (brighten)", Keys.Control | Keys.Alt | Keys.D1),
            new(AdvancedCommandGroup.SelectStyleBrush, "9c4c5ddd-0512-4398-8c82-cc23aeeea8bf", "Burn (darken)", Keys.Control | Keys.Alt | Keys.D2),
            new(AdvancedCommandGroup.SelectStyleBrush, "48a63db1-b9ba-4070-913d-4cd32236e66f", "Add Detail", Keys.Control | Keys.Alt | Keys.D3),
            new(AdvancedCommandGroup.SelectStyleBrush, "e7934952-67cf-47cd-9347-81af8e2e1810", "Shadows (recover)", Keys.Control | Keys.Alt | Keys.D4),
            new(AdvancedCommandGroup.SelectStyleBrush, "08578635-fde8-4dab-953b-620fae64fa23", "Highlights (recover)", Keys.Control | Keys.Alt | Keys.D5),
        ];

        private void AddDefaultAdvancedCommandShortcuts()
        {
            foreach (var defaultAdvancedCommandShortcut in m_defaultAdvancedCommandShortcuts)
            {
                AddAdvancedCommandShortcutWithKeyBinding(defaultAdvancedCommandShortcut.Group, defaultAdvancedCommandShortcut.Item, defaultAdvancedCommandShortcut.ItemText, defaultAdvancedCommandShortcut.Shortcut);
            }
        }

        /// <summary>
        /// When argIsDefaultSet is true, the serialized entries are ignored and only the default
        /// table is applied. The callbacks are stored before anything is added so the helper can
        /// use them, and a repeated call replaces the previous ones.
        /// </summary>
        public void ResetAndApplyAdvancedCommandShortcuts(IEnumerable<SerializedAdvancedCommandShortcut> argSerializedAdvancedCommandShortcuts, CommandGroup argGroup, System.Action<Keys, AdvancedCommandShortcut> argSetKeyBinding, System.Func<string, bool, string> argGetCommandText, bool argIsDefaultSet)
        {
            m_commandGroup = argGroup;
            m_setKeyBinding = argSetKeyBinding;
            m_getCommandText = argGetCommandText;

            // Clearing first means a call never merges with entries left from an earlier call.
            Clear();

            if (argIsDefaultSet)
            {
                AddDefaultAdvancedCommandShortcuts();
                return;
            }

            foreach (var serializedAdvancedCommandShortcut in argSerializedAdvancedCommandShortcuts)
            {
                // An entry whose group name is not recognised is skipped. Shortcut is cast to Keys
                // without checking.
                if (!System.Enum.TryParse<AdvancedCommandGroup>(serializedAdvancedCommandShortcut.Group, out var result))
                {
                    continue;
                }
                // Enum.TryParse matches names case-sensitively and also accepts numeric strings.
                AddAdvancedCommandShortcutWithKeyBinding(result, serializedAdvancedCommandShortcut.Item, serializedAdvancedCommandShortcut.ItemText, (Keys) serializedAdvancedCommandShortcut.Shortcut);
            }
        }

        private void AddAdvancedCommandShortcutWithKeyBinding(AdvancedCommandGroup argGroup, string argItem, string argItemText, Keys argShortcut)
        {
            // If argGroup or argSetKeyBinding was passed as null, every entry is dropped here and
            // the list stays empty.
            if (m_commandGroup is null || m_setKeyBinding is null)
            {
                return;
            }

            // Update command name
            var commandName = m_getCommandText?.Invoke(argGroup.ToString(), true) + ": " + argItem;

            // Update command description
            var commandDescription = m_getCommandText?.Invoke(argGroup.ToString(), false) + ": " + argItemText;

            // The name is the group's text fetched with true, then ": ", then the item. The
            // description is built the same way, using false and the item text. For example, group
            // text "X" and item "abc" give "X: abc". A null m_getCommandText leaves just ": abc",
            // because a null string concatenates as empty.
            var advancedCommandShortcut = new AdvancedCommandShortcut(
                argGroup: m_commandGroup,
                argText: commandDescription,
                argName: commandName,
                argAdvancedGroup: argGroup,
                argItem: argItem,
                argItemText: argItemText,
                argKey: argShortcut);

            // The key is registered before the shortcut joins the list, so the binding already
            // exists when collection observers see the new item.
            m_setKeyBinding(argShortcut, advancedCommandShortcut);
            Add(advancedCommandShortcut);
        }
        
        /// <summary>
        /// An immutable value record holding one row of the default table.
        /// </summary>
        private readonly record struct DefaultShortcut(AdvancedCommandGroup Group, string Item, string ItemText, Keys Shortcut);
    }
}
