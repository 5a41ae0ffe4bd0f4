using System.Windows.Forms;

namespace GARTARO.C1.ViewModels.Commands
{
    /// <summary>
    /// Turns the keys a command is bound to into the text shown beside it.
    /// </summary>
    public static class CommandBinding
    {
        /// <summary>
        /// Modifiers first, then the key, joined by '+' (Keys.Control | Keys.Alt | Keys.D1 gives
        /// "Ctrl+Alt+1"); Keys.None gives an empty string.
        /// </summary>
        public static string ShortcutToText(Keys argKeys)
        {
            var keyCode = argKeys & Keys.KeyCode;
            if (keyCode == Keys.None)
            {
                return string.Empty;
            }

            var text = string.Empty;
            if ((argKeys & Keys.Control) != 0)
            {
                text += "Ctrl+";
            }
            if ((argKeys & Keys.Shift) != 0)
            {
                text += "Shift+";
            }
            if ((argKeys & Keys.Alt) != 0)
            {
                text += "Alt+";
            }

            return text + (keyCode >= Keys.D0 && keyCode <= Keys.D9 ? ((char)keyCode).ToString() : keyCode.ToString());
        }
    }
}
