using System;
using System.Windows.Input;
using GARTARO.C1.ViewModels.MVVM.Commands;

namespace GARTARO.C1.ViewModels.Menu
{
    /// <summary>
    /// Removes an applied style or preset when clicked. While the entry has focus the image shows
    /// a preview without it; losing focus reverts the preview.
    /// </summary>
    public class RemovePresetMenuItemViewModel : CommandMenuItemViewModel
    {
        public RemovePresetMenuItemViewModel(string argDisplayName, Action argRemove, Action argPreviewRemove, Action argRevertPreview)
            : base(argDisplayName, argRemove)
        {
            GotFocus = new SimpleCommand(_ => argPreviewRemove());
            LostFocus = new SimpleCommand(_ => argRevertPreview());
        }

        public ICommand GotFocus { get; }

        public ICommand LostFocus { get; }
    }
}
