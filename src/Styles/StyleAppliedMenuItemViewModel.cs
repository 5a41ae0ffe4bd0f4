/*
 * Menu item for a style that is already applied, showing a state comment and offering one child
 * item that removes the style. It gives its base no click, delete, shortcut or focus callbacks and
 * turns Preview off, so its own focus commands do nothing. The click command and focus callbacks
 * go only to the remove child.
 */
using System;
using System.Collections.Generic;
using System.Windows.Input;
using GARTARO.C1.Core;
using GARTARO.C1.Core.StylesSupport;
using GARTARO.ResharperAnnotations;

namespace GARTARO.C1.ViewModels.Styles
{
    public class StyleAppliedMenuItemViewModel : StyleMenuItemViewModel
    {
        public StyleAppliedMenuItemViewModel(
            [NotNull] IStyle argStyle,
            [NotNull] StyleStateInfo argStyleStateInfo,
            [NotNull] IStyleTooltip argToolTip,
            StyleSetter.SetAction argAction,
            bool argIsEnabled,
            bool argPreview,
            [NotNull] ICommand argStyleClickedCommand,
            Action<IStyle, StyleSetter.SetAction> argStyleGotFocusCallback,
            Action argStyleLostFocusCallback) : 
            base(
                argStyle, 
                argToolTip, 
                argAction, 
                argIsEnabled, 
                argPreview,
                null,
                null,
                null, 
                null, 
                null)
        {
            this.PartiallyOverwritten = argStyleStateInfo.PartiallyOverwritten;
            // this.Style is already set here by the base constructor, which runs before this body;
            // e.g. a modified style that is outside the library gets the adjusted and
            // contained-in-variant labels.
            this.Comment = StyleCommentFormatter.GenerateComment(argStyleStateInfo, this.Style.IsModified);
            this.RemoveItem = new[] {new StyleRemoveMenuItemViewModel(argStyle, argIsEnabled, argPreview, argStyleClickedCommand, argStyleGotFocusCallback, argStyleLostFocusCallback)};
        }

        public string Comment { get; }

        public bool PartiallyOverwritten { get; }

        public override bool Preview => false;

        public IEnumerable<StyleMenuItemViewModel> RemoveItem { get; }
    }
}
