/*
 * Backs the export destination panel: subfolder, file-exists behaviour, sample path and free
 * space. The path settings it edits belong to the root folder selector it wraps. Changes flow from
 * the settings object to the selector, which raises an all-properties notification. This view
 * model relays that by refreshing all of its own bindings. Dispose detaches that relay.
 */
using System;
using System.ComponentModel;
using System.Windows.Input;

using GARTARO.C1.Core.DestinationProcessing;
using GARTARO.C1.Core.ModelEntities;
using GARTARO.C1.Framework;
using GARTARO.C1.Framework.TestFrameworkServiceLocator;
using GARTARO.C1.Localization;
using GARTARO.C1.ViewModels.Collections;
using GARTARO.C1.ViewModels.DestinationNaming;
using GARTARO.C1.ViewModels.MVVM.Commands;
using GARTARO.C1.ViewModels.Tools.Export.DefaultExportSettings;
using GARTARO.ModelCoreWrapper;

namespace GARTARO.C1.ViewModels.Tools.Export
{
    [TestFrameworkServiceLocatable]
    public class ExportDestinationViewModel : ToolContentViewModelBase, IDisposable
    {
        #region Constructors

        /// <summary>
        /// The two actions are wrapped in commands and run without arguments.
        /// </summary>
        public ExportDestinationViewModel(ExportDestinationRootFolderSelectorViewModel argRootFolderSelectorViewModel, Action argShowPathInExplorer, Action argSubfolderFormat, INamingManager argNamingManager, bool argExportProVersion)
        {
            ShowPathInExplorerCommand = new SimpleCommand(sender => argShowPathInExplorer());
            SubfolderFormatButtonCommand = new SimpleCommand(sender => argSubfolderFormat());

            SubFolderNamingManager = argNamingManager;
            RootFolderSelectorViewModel = argRootFolderSelectorViewModel;

            ExportProVersion = argExportProVersion;
        }

        #endregion

        #region Private Data

        private ExportDestinationRootFolderSelectorViewModel m_rootFolderSelectorViewModel;

        #endregion

        #region Public Properties

        public ExportDestinationRootFolderSelectorViewModel RootFolderSelectorViewModel
        {
            // Tells nullable analysis that the setter assigns the field, so the constructor's
            // assignment counts as initialising it.
            get => m_rootFolderSelectorViewModel; [System.Diagnostics.CodeAnalysis.MemberNotNull(nameof(m_rootFolderSelectorViewModel))]
            set
            {
                // PT-9377: Handle PropertyChanged in VM isntead of the control
                PropertyChangedEventManager.RemoveHandler(RootFolderSelectorViewModel, SelectedPathSettingsPropertyChanged, string.Empty);
                m_rootFolderSelectorViewModel = value;
                // Weak subscription to the selector, so this view model is refreshed whenever the
                // selector reports any change.
                PropertyChangedEventManager.AddHandler(RootFolderSelectorViewModel, SelectedPathSettingsPropertyChanged, string.Empty);
            }
        }

        private string m_samplePath;
        private string m_spaceLeft;
        private INamingManager m_subfolderNamingManager;

        public INamingManager SubFolderNamingManager
        {
            get => m_subfolderNamingManager;
            set
            {
                m_subfolderNamingManager = value;
                OnPropertyChanged(string.Empty);
            }
        }

        public bool ExportProVersion { get; }
        private readonly IPathProcessingSettings m_defaultPathSettings = new DefaultOutputDestinationSettings();

        /// <summary>
        /// Fixed list of three choices, created once per instance.
        /// </summary>
        public ImmutableTextValuePair<ProcessedFileOverwriteAction>[] ExistingFileActions { get; } =
        {
            new(ProcessedFileOverwriteAction.Rename, Localize.EXISTING_FILE_RENAME_ACTION),
            new(ProcessedFileOverwriteAction.Overwrite, Localize.EXISTING_FILE_OVERWRITE_ACTION),
            new(ProcessedFileOverwriteAction.Skip, Localize.EXISTING_FILE_SKIP_ACTION),
        };

        public string SamplePath
        {
            get => m_samplePath;
            set => NotifyIfValueChanged(value, ref m_samplePath, nameof(SamplePath));
        }

        public ICommand ShowPathInExplorerCommand { get; }

        public ICommand SubfolderFormatButtonCommand { get; }

        public IPathProcessingSettings SelectedDestination
        {
            get => RootFolderSelectorViewModel.SelectedDestination;
            // Stores into the selector; a null value becomes this instance's own default settings
            // rather than the selector's.
            set => RootFolderSelectorViewModel.SelectedDestination = value ?? m_defaultPathSettings;
        }

        public string SpaceLeft
        {
            get => m_spaceLeft;
            set => NotifyIfValueChanged(value, ref m_spaceLeft, nameof(SpaceLeft));
        }

        /// <summary>
        /// No notification is raised here. The refresh arrives via the settings object, the
        /// selector and then SelectedPathSettingsPropertyChanged, and the same applies to
        /// FileAction.
        /// </summary>
        public string SubFolder
        {
            get => SelectedDestination.DestinationSubFolder;
            set => SelectedDestination.DestinationSubFolder = value;
        }

        public ProcessedFileOverwriteAction FileAction
        {
            get => SelectedDestination.FileOverwriteAction;
            set => SelectedDestination.FileOverwriteAction = value;
        }

        #endregion Public Properties

        #region Private Methods

        /// <summary>
        /// Relays any selector change as an all-properties notification, so SubFolder, FileAction
        /// and SelectedDestination are re-read.
        /// </summary>
        private void SelectedPathSettingsPropertyChanged(object? argSender, PropertyChangedEventArgs argProp)
        {
            // PT-9377: Handle PropertyChanged in VM isntead of the control
            OnPropertyChanged(string.Empty);
        }

        #endregion Private Methods

        /// <summary>
        /// Removes only the relay from the current selector; the selector's own subscription to its
        /// settings is left in place.
        /// </summary>
        public void Dispose()
        {
            PropertyChangedEventManager.RemoveHandler(RootFolderSelectorViewModel, SelectedPathSettingsPropertyChanged, string.Empty);
        }
    }
}
