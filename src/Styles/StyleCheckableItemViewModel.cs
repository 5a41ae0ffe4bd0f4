/*
 * Checkable menu entry that also fits the style menu interface: it passes name, check state,
 * action and enabled flag to its base, is always a leaf and is never built in.
 */
using System;
using System.Collections.Generic;
using GARTARO.C1.ViewModels.Menu;

namespace GARTARO.C1.ViewModels.Styles
{
    public class StyleCheckableItemViewModel : CheckableMenuItemViewModel, IStyleMenuItem
    {
        public StyleCheckableItemViewModel(string argDisplayName, bool argIsChecked, Action argCommand, bool argIsEnabled = true) : base(argDisplayName, argIsChecked, argCommand, argIsEnabled)
        {
        }

        public bool HasChildren => false;

        public bool IsBuiltIn => false;

        public IEnumerable<IStyleMenuItem> Children => new IStyleMenuItem[] {};
    }
}
