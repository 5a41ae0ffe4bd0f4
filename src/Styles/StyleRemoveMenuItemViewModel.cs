/*
 * Menu item that removes a style. It fixes the action to Remove, uses the shared empty tooltip,
 * has no delete or shortcut-editor command and shows a localized remove label. It passes on the
 * click command and focus callbacks, so previewing a removal reports the style with Remove.
 */
using System;
using System.Windows.Input;
using GARTARO.C1.Core;
using GARTARO.C1.Core.StylesSupport;
using GARTARO.C1.Localization;
using GARTARO.ResharperAnnotations;

namespace GARTARO.C1.ViewModels.Styles
{
    public class StyleRemoveMenuItemViewModel : StyleMenuItemViewModel
    {
        public StyleRemoveMenuItemViewModel(
            [NotNull] IStyle argStyle,
            bool argIsEnabled,
            bool argPreview,
            [NotNull] ICommand argStyleClickedCommand,
            Action<IStyle, StyleSetter.SetAction> argStyleGotFocusCallback,
            Action argStyleLostFocusCallback) : 
            base(
                argStyle, 
                EmptyStyleToolTip.Instance, 
                StyleSetter.SetAction.Remove, 
                argIsEnabled, 
                argPreview,
                argStyleClickedCommand,
                null,
                null, 
                argStyleGotFocusCallback, 
                argStyleLostFocusCallback)
        {
        }

        public override string DisplayName => I18N.STYLE_REMOVE;
    }
}
