/*
 * Base menu item for one style. It holds the style, its set action, tooltip, enabled flag and the
 * commands for clicking, deleting and opening the shortcut editor. Focus changes arrive through
 * the GotFocus and LostFocus commands, which call the supplied callbacks only when Preview is
 * true, so a subclass that overrides Preview to false turns previewing off. Display name and
 * built-in state come from the style itself.
 */
using System;
using System.Collections.Generic;
using System.Windows.Input;
using GARTARO.C1.Core;
using GARTARO.C1.Core.StylesSupport;
using GARTARO.C1.ViewModels.MVVM.Commands;

namespace GARTARO.C1.ViewModels.Styles
{
    public class StyleMenuItemViewModel : ViewModelBase, IStyleMenuItemWithStyleAndAction
    {
        public StyleMenuItemViewModel(IStyle argStyle, IStyleTooltip argToolTip, StyleSetter.SetAction argAction, bool argIsEnabled, bool argPreview, 
            ICommand argStyleClickedCommand, ICommand argDeleteStyleCommand, ICommand argOpenKeyboardShortcutEditor, 
            Action<IStyle, StyleSetter.SetAction> argStyleGotFocusCallback, Action argStyleLostFocusCallback)
        {
            this.Action = argAction;
            this.Style = argStyle;
            this.Preview = argPreview;
            this.ToolTip = argToolTip;
            this.Click = argStyleClickedCommand;
            this.DeleteStyle = argDeleteStyleCommand;
            this.OpenKeyboardShortcutEditor = argOpenKeyboardShortcutEditor;
            this.StyleGotFocusCallback = argStyleGotFocusCallback;
            this.StyleLostFocusCallback = argStyleLostFocusCallback;
            // The commands wrap private handlers so the callbacks stay hidden; the command
            // parameter is ignored.
            this.GotFocus = new SimpleCommand(this.StyleGotFocus);
            this.LostFocus = new SimpleCommand(this.StyleLostFocus);
            this.IsEnabled = argIsEnabled;
        }
        
        public ICommand Click { get; }
        public ICommand DeleteStyle { get; }
        public ICommand OpenKeyboardShortcutEditor { get; }
        private Action<IStyle, StyleSetter.SetAction> StyleGotFocusCallback { get; }
        private Action StyleLostFocusCallback { get; }
        public ICommand GotFocus { get; }
        public ICommand LostFocus { get; }
        /// <summary>
        /// Virtual so that subclasses can switch previewing off; both focus handlers read it.
        /// </summary>
        public virtual bool Preview { get; }
        public StyleSetter.SetAction Action { get; }

        public virtual string DisplayName => Style.StyleName;

        public IStyleTooltip ToolTip { get; }

        public bool IsEnabled { get; }

        public IStyle Style { get; }

        public bool HasChildren => false;

        public IEnumerable<IStyleMenuItem> Children => new List<IStyleMenuItem>();

        /// <summary>
        /// Built in when the style's origin is a built-in style or preset.
        /// </summary>
        public bool IsBuiltIn => Style.Origin.IsBuiltInStyleOrPreset();

        private void StyleGotFocus(object argObj)
        {
            if (!Preview)
            {
                return;
            }
            // Either callback may be null, and then the focus change does nothing; the got-focus
            // callback receives this item's style and action, e.g. Remove for a remove item.
            this.StyleGotFocusCallback?.Invoke(Style, this.Action);
        }

        private void StyleLostFocus(object argObj)
        {
            if (!Preview)
            {
                return;
            }
            this.StyleLostFocusCallback?.Invoke();
        }
    }
}
