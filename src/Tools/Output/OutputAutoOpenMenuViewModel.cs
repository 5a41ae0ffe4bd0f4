using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using GARTARO.C1.Core.DestinationProcessing;
using GARTARO.C1.Localization;
using GARTARO.C1.Plugins;
using GARTARO.C1.ViewModels.Menu;
using GARTARO.C1.ViewModels.Tools.Export.DefaultExportSettings;

namespace GARTARO.C1.ViewModels.Tools.Output
{
    /// <summary>
    /// The menu of programs that can open a recipe's files once they are written: none, the actions
    /// of the action providers, the program the recipe holds, and another program chosen on disk.
    /// </summary>
    public class OutputAutoOpenMenuViewModel : ViewModelBase
    {
        private readonly IListOfActionProviders m_actionProviders;
        private readonly Func<string, PluginAction> m_getCustomProgramAction;
        private readonly bool m_supportsAutoOpen;
        private readonly IAutoOpenProcessingSettings m_fallbackSettings = DefaultBasicProcessingSettings.Default;
        private IAutoOpenProcessingSettings m_settings;
        private IReadOnlyList<IMenuItemViewModel> m_menuItems = Array.Empty<IMenuItemViewModel>();

        /// <param name="argActionProviders">The providers of the programs to offer.</param>
        /// <param name="argGetCustomProgramAction">Gives the action of the program at a path.</param>
        /// <param name="argSupportsAutoOpen">Whether files can be opened after processing at all.</param>
        public OutputAutoOpenMenuViewModel(IListOfActionProviders argActionProviders, Func<string, PluginAction> argGetCustomProgramAction, bool argSupportsAutoOpen)
        {
            m_actionProviders = argActionProviders;
            m_getCustomProgramAction = argGetCustomProgramAction;
            m_supportsAutoOpen = argSupportsAutoOpen;
            m_settings = m_fallbackSettings;
        }

        /// <summary>
        /// Asks the user for a program file, starting at the given path; null or empty when cancelled.
        /// </summary>
        public Func<string, string>? BrowseForFile { get; set; }

        /// <summary>
        /// The recipe's settings; null gives default settings.
        /// </summary>
        public IAutoOpenProcessingSettings Settings
        {
            get => m_settings;
            set
            {
                m_settings = value ?? m_fallbackSettings;
                OnPropertyChanged(string.Empty);
                RefreshAutoOpenMenuItems();
            }
        }

        public IReadOnlyList<IMenuItemViewModel> MenuItems
        {
            get => m_menuItems;
            private set
            {
                m_menuItems = value;
                OnPropertyChanged(nameof(MenuItems));
            }
        }

        /// <summary>
        /// Builds the menu again from the action providers and the recipe's program; the actions are
        /// gathered asynchronously, and <see cref="MenuItems"/> changes once they are.
        /// </summary>
        public void RefreshAutoOpenMenuItems()
        {
            _ = BuildMenuItems();
        }

        private async Task BuildMenuItems()
        {
            if (!m_supportsAutoOpen)
            {
                MenuItems = Array.Empty<IMenuItemViewModel>();
                return;
            }

            var programPath = Settings.AutoOpenProgramPath;
            var items = new List<IMenuItemViewModel>
            {
                new CheckableMenuItemViewModel(I18N.AUTO_OPEN_NONE, string.IsNullOrEmpty(programPath), () => SetProgram(string.Empty, string.Empty))
            };

            var isProgramListed = false;
            foreach (var provider in m_actionProviders.GetListOfActionsProviders())
            {
                foreach (var action in await provider.GetActions())
                {
                    var address = action.GetActionAddress();
                    var isChosen = address == programPath;
                    isProgramListed |= isChosen;
                    items.Add(new CheckableMenuItemViewModel(action.DisplayName, isChosen, () => SetProgram(action.DisplayName, address)));
                }
            }

            // A program chosen on disk earlier is offered as well, so the menu shows it as chosen.
            if (!isProgramListed && !string.IsNullOrEmpty(programPath))
            {
                var displayName = m_getCustomProgramAction(programPath).DisplayName;
                items.Add(new CheckableMenuItemViewModel(displayName, true, () => SetProgram(displayName, programPath)));
            }

            items.Add(new SeparatorMenuItemViewModel());
            items.Add(new CommandMenuItemViewModel(I18N.AUTO_OPEN_OTHER, BrowseForProgram));
            MenuItems = items;
        }

        private void BrowseForProgram()
        {
            var path = BrowseForFile?.Invoke(Settings.AutoOpenProgramPath);
            if (string.IsNullOrEmpty(path))
            {
                return;
            }

            SetProgram(m_getCustomProgramAction(path!).DisplayName, path!);
        }

        private void SetProgram(string argName, string argPath)
        {
            Settings.SetAutoOpenProgram(argName, argPath);
            RefreshAutoOpenMenuItems();
        }
    }
}
