using System.Collections.Generic;
using System.Windows.Forms;

namespace GARTARO.C1.ViewModels.Commands
{
    /// <summary>
    /// Keyboard bindings of commands. (Only what the style menus use; the full class comes with the
    /// Commands folder.)
    /// </summary>
    public static class CommandBinding
    {
        /// <summary>
        /// The shortcut as shown in menus, e.g. "Ctrl+Alt+1"; empty without a key.
        /// </summary>
        public static string ShortcutToText(Keys argKeys)
        {
            Keys keyCode = argKeys & Keys.KeyCode;
            if (keyCode == Keys.None)
                return string.Empty;

            var parts = new List<string>();
            if ((argKeys & Keys.Control) != 0)
                parts.Add("Ctrl");
            if ((argKeys & Keys.Shift) != 0)
                parts.Add("Shift");
            if ((argKeys & Keys.Alt) != 0)
                parts.Add("Alt");

            // Digit keys are named D0..D9.
            parts.Add(keyCode >= Keys.D0 && keyCode <= Keys.D9 ? ((char)keyCode).ToString() : keyCode.ToString());
            return string.Join("+", parts);
        }
    }
}
