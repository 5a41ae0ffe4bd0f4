/*
 * Answers speed edit shortcut lookups by key and reports the property currently being edited.
 */
using System.Windows.Forms;

namespace GARTARO.C1.ViewModels.Commands;

public interface ISpeedEditCommands
{
    bool HasSpeedEditShortcut(Keys argKey);
    string GetSpeedEditShortcutName(Keys argKey);
    string FindCurrentlyEditedProperty();
}
