/*
 * Drives the drop-down that chooses where exported files go: a custom folder, a global location,
 * or the folder of the original image. Folder browsing, display names and the global path are
 * supplied by the caller as delegates, so this class only chooses between them and updates the
 * selected path settings. The menu and header are rebuilt from the current settings on every read.
 * Any change on the settings object is turned into an all-properties notification, so both stay
 * current.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Input;

using GARTARO.C1.Core.DestinationProcessing;
using GARTARO.C1.Core.ModelEntities;
using GARTARO.C1.Framework;
using GARTARO.C1.Localization;
using GARTARO.C1.ViewModels.Menu;
using GARTARO.C1.ViewModels.MVVM.Commands;
using GARTARO.C1.ViewModels.Tools.Export.DefaultExportSettings;
using GARTARO.ModelCoreWrapper;

namespace GARTARO.C1.ViewModels.Tools.Export
{
    public class ExportDestinationRootFolderSelectorViewModel : LockableViewModel
    {
        #region Private data

        /// <summary>
        /// Turns a folder path into the text shown in the menu and header.
        /// </summary>
        private readonly Func<string, string> m_getSelectedDirectoryDisplayName;
        private readonly Func<string> m_getGlobalPath;
        /// <summary>
        /// Receives whether to show a warning and returns whether a global folder was set; only a
        /// true result switches the destination to Global.
        /// </summary>
        private readonly Func<bool,bool> m_browseAndSetGlobalFolderPath;
        /// <summary>
        /// Receives the current custom folder as a starting point and returns the chosen path, or
        /// null or blank when nothing was chosen.
        /// </summary>
        private readonly Func<string, string?> m_browseForFolder;

        private CaptureOneDocumentType m_documentType;
        private IPathProcessingSettings m_selectedDestination = new DefaultOutputDestinationSettings();
        /// <summary>
        /// When false, the menu offers only the custom folder and the choose-folder command.
        /// </summary>
        private readonly bool m_exportProVersion;

        #endregion

        #region Constructors
        
        public ExportDestinationRootFolderSelectorViewModel(
            Func<string, string> argGetSelectedDirectoryDisplayName,
            Func<string> argGetGlobalPath,
            Func<bool, bool> argBrowseAndSetGlobalFolderPath,
            Func<string, string?> argBrowseForFolder,
            CaptureOneDocumentType argDocumentType,
            bool argExportProVersion)
        {
            m_getSelectedDirectoryDisplayName = argGetSelectedDirectoryDisplayName;
            m_getGlobalPath = argGetGlobalPath;
            m_browseAndSetGlobalFolderPath = argBrowseAndSetGlobalFolderPath;
            m_browseForFolder = argBrowseForFolder;
            m_documentType = argDocumentType;
            m_exportProVersion = argExportProVersion;

            // Both buttons share one routine and differ only in the warning flag passed to the
            // global-path delegate.
            SelectGlobalPathButtonCommand = new SimpleCommand(obj => { GlobalPathButtonCommandExecute(false); });

            UpdateGlobalPathButtonCommand = new SimpleCommand(obj => { GlobalPathButtonCommandExecute(true); });
        }

        #endregion

        #region Public Properties

        public ICommand SelectGlobalPathButtonCommand { get; }

        public ICommand UpdateGlobalPathButtonCommand { get; }

        public CaptureOneDocumentType DocumentType
        {
            get => m_documentType;
            set
            {
                NotifyIfValueChanged(value, ref m_documentType);
                OnPropertyChanged(GlobalLocationButtonToolTip);
                OnPropertyChanged(RootFolderHeader);
                OnPropertyChanged(string.Empty);
            }
        }

        public bool GlobalFolderSelected => SelectedDestination.DestinationRootFolder == DestinationRootFolder.Global;

        /// <summary>
        /// Editing is blocked only when the global location is selected and the global path is null
        /// or empty.
        /// </summary>
        public bool DestinationEditEnabled => !GlobalFolderSelected || !string.IsNullOrEmpty(m_getGlobalPath());

        public string GlobalLocationButtonToolTip => DocumentType == CaptureOneDocumentType.Catalog ? Localize.GLOBAL_LOCATION_CHANGE_BUTTON_TOOLTIP_CATALOG : Localize.GLOBAL_LOCATION_CHANGE_BUTTON_TOOLTIP_SESSION;

        public string RootFolderHeader => GetSelectedItemHeader(SelectedDestination);

        /// <summary>
        /// Rebuilt on every read, so the check marks and labels follow the current settings.
        /// </summary>
        public IEnumerable<IMenuItemViewModel> RootFolderMenuItems => CreateRootFolderMenuItems();

        public IPathProcessingSettings SelectedDestination
        {
            // A null field yields a fresh default object on each read, and that object is not
            // stored.
            get => m_selectedDestination ?? new DefaultOutputDestinationSettings();
            set
            {
                // PT-9377: Put PropertyChanged repackaging in VM instead of control
                PropertyChangedEventManager.RemoveHandler(m_selectedDestination, SelectedPathSettingsPropertyChanged, string.Empty);
                // PropertyChangedEventManager holds weak subscriptions, so the old settings object
                // is detached before the new one is attached and neither keeps this view model
                // alive.
                m_selectedDestination = value;
                PropertyChangedEventManager.AddHandler(m_selectedDestination, SelectedPathSettingsPropertyChanged, string.Empty);

                // Empty name: every bound property, including the header and menu, is re-read.
                OnPropertyChanged(string.Empty);
            }
        }

        #endregion Public Properties

        #region Private Methods

        /// <summary>
        /// Hidden entries are written as null and the array is passed through NoNulls. With a
        /// custom path set in the pro version the list is: custom folder, separator, global,
        /// original image, separator, choose folder.
        /// </summary>
        private IEnumerable<IMenuItemViewModel> CreateRootFolderMenuItems()
        {
            var showCustomFolderChoice = !string.IsNullOrWhiteSpace(SelectedDestination.DestinationCustomRootFolder);
            return new IMenuItemViewModel[]
            {
                showCustomFolderChoice ? new CheckableMenuItemViewModel(m_getSelectedDirectoryDisplayName(SelectedDestination.DestinationCustomRootFolder), SelectedDestination.DestinationRootFolder == DestinationRootFolder.Custom, () => { SelectedDestination.DestinationRootFolder = DestinationRootFolder.Custom; }) : null,
                showCustomFolderChoice ? new SeparatorMenuItemViewModel() : null,

                m_exportProVersion ? new CheckableMenuItemViewModel(DropDownItemGlobalFolderDisplayName(), SelectedDestination.DestinationRootFolder == DestinationRootFolder.Global, () => { SelectedDestination.DestinationRootFolder = DestinationRootFolder.Global; }) : null,
                m_exportProVersion ? new CheckableMenuItemViewModel(Localize.IMAGE_FILE_DROPDOWN_VALUE, SelectedDestination.DestinationRootFolder == DestinationRootFolder.OriginalImage, () => { SelectedDestination.DestinationRootFolder = DestinationRootFolder.OriginalImage; }) : null,
                m_exportProVersion ? new SeparatorMenuItemViewModel() : null,

                new CommandMenuItemViewModel(Localize.CHOOSE_FOLDER, SelectCustomOutputFolder)
            }.NoNulls();
        }

        /// <summary>
        /// A null or blank result from the browse delegate is treated as a cancel and changes
        /// nothing.
        /// </summary>
        private void SelectCustomOutputFolder()
        {
            var selectedPath = m_browseForFolder(SelectedDestination.DestinationCustomRootFolder);
            if (string.IsNullOrWhiteSpace(selectedPath))
            {
                return;
            }

            // The path is stored before switching to Custom, so any refresh triggered by the
            // switch already sees the new folder.
            SelectedDestination.DestinationCustomRootFolder = selectedPath;
            SelectedDestination.DestinationRootFolder = DestinationRootFolder.Custom;
        }

        /// <summary>
        /// Returns empty text for a null recipe, for Custom with a blank path, and for an
        /// unrecognised root folder value; only the last case is logged.
        /// </summary>
        private string GetSelectedItemHeader(IPathProcessingSettings argRecipe)
        {
            if (argRecipe == null)
            {
                return string.Empty;
            }

            switch (argRecipe.DestinationRootFolder)
            {
                case DestinationRootFolder.OriginalImage:
                    return Localize.IMAGE_FILE_DROPDOWN_VALUE;

                case DestinationRootFolder.Global:
                    return DropDownItemGlobalFolderDisplayName();

                case DestinationRootFolder.Custom:
                    return string.IsNullOrWhiteSpace(argRecipe.DestinationCustomRootFolder) ? string.Empty : m_getSelectedDirectoryDisplayName(argRecipe.DestinationCustomRootFolder);
            }

            Log.LogLineAndDebugFail("OutputRecipeFileTabViewModel.GetFolderTypeText: Unknown DestinationRootFolder.");
            return string.Empty;
        }

        /// <summary>
        /// Produces the document-type label followed by the global path in brackets, e.g. the
        /// catalog label plus " (" plus the display name plus ")".
        /// </summary>
        private string DropDownItemGlobalFolderDisplayName()
        {
            var globalPath = m_getGlobalPath();
            return (DocumentType == CaptureOneDocumentType.Catalog ? Localize.OUTPUT_LOCATION_DROPDOWN_VALUE_CATALOG : Localize.OUTPUT_LOCATION_DROPDOWN_VALUE_SESSION) + $" ({m_getSelectedDirectoryDisplayName(globalPath)})";
        }

        private void GlobalPathButtonCommandExecute(bool argShowWarning)
        {
            if (m_browseAndSetGlobalFolderPath(argShowWarning))
            {
                SelectedDestination.DestinationRootFolder = DestinationRootFolder.Global;
            }
        }

        /// <summary>
        /// Any settings change, whatever its name, refreshes every property, since header, menu and
        /// edit state all depend on the same object.
        /// </summary>
        private void SelectedPathSettingsPropertyChanged(object? argSender, PropertyChangedEventArgs argProp)
        {
            // PT-9377: Handle PropertyChanged in VM isntead of the control
            OnPropertyChanged(string.Empty);
        }

        #endregion Private Methods
    }
}
