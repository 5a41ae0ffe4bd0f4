using System;
using GARTARO.C1.Core.ModelEntities;
using GARTARO.C1.Framework;
using GARTARO.C1.Framework.MVVM;
using GARTARO.C1.Localization;
using GARTARO.C1.ModelEntities.Jobs;
using GARTARO.C1.ViewModels.MVVM.Commands;
using GARTARO.C1.ViewModels.ThumbnailBrowser;
using GARTARO.C1.ViewModels.Viewer;

namespace GARTARO.C1.ViewModels.Tools.Export
{
    /// <summary>
    /// Serves as the data context in the export dialog.
    /// </summary>
    public class ExportDialogViewModel : ViewModelBase
    {
        private readonly IExportAppSettingsBridge m_exportSettings;
        private ViewerZoomSliderViewModel m_zoomSliderViewModel;
        public bool ExportProVersion { get; }

        /// <summary>
        /// Command to close the export dialog
        /// </summary>
        public System.Windows.Input.ICommand CloseDialogCommand { get; }

        /// <summary>
        /// Command to trigger the Export, and THEN dismiss the dialog
        /// </summary>
        public System.Windows.Input.ICommand ExportCommand { get; }

        /// <summary>
        /// Command to trigger the grid display mode
        /// </summary>
        public System.Windows.Input.ICommand GridCommand { get; }

        /// <summary>
        ///Command trigger to show the viewer 
        /// </summary>
        public System.Windows.Input.ICommand ViewerCommand { get; }

        public ExportViewerViewModel ViewerViewModel { get; }

        public ThumbnailBrowserViewModel ThumbnailBrowserVm { get; }

        /// <summary>
        /// Gets or sets the new viewer zoom slider vm.
        /// </summary>
        public ViewerZoomSliderViewModel ZoomSliderVM
        {
            get => m_zoomSliderViewModel;
            set
            {
                m_zoomSliderViewModel = value;
                OnPropertyChanged(nameof(ZoomSliderVM));
            }
        }

        /// <summary>
        /// Viewer is shown if true and grid is shown if false
        /// </summary>
        public bool LargePreviewActive
        {
            // Without the pro version the grid is always shown, whatever the field holds, and the
            // setter does nothing.
            get => ExportProVersion && m_largePreviewActive;
            set
            {
                if (!ExportProVersion)
                    return;

                // ViewerViewModel is kept in step only when the value really changes, which avoids
                // extra viewer updates.
                if (this.NotifyIfValueChanged(value, ref m_largePreviewActive))
                {
                    ViewerViewModel.ViewerShown = m_largePreviewActive;
                }
            }
        }

        private bool m_largePreviewActive = true;

        public ExportDialogViewModel(
            ThumbnailBrowserViewModel argThumbnailBrowserVm,
            Action argCloseDialogAction,
            Func<bool> argExportAction,
            ICaptureOneDocument argDocument,
            IExportAppSettingsBridge argExportSettings,
            bool argExportProVersion)
        {
            // Everything below reads the item count through this property, so it has to be
            // assigned before the status message and the export command are set up.
            ThumbnailBrowserVm = argThumbnailBrowserVm;

            // Force "no images" message if we have no images during opening
            if (m_imagesCount == 0 && ThumbnailBrowserVm.BrowserItemsViewModel != null)
            {
                ThumbnailBrowserVm.BrowserItemsViewModel.CustomStatusMessage = Localize.NO_EXPORT_IMAGES_SELECTED;
            }

            ThumbnailBrowserVm.ThumbnailDoubleClicked += OnThumbnailDoubleClicked;
            m_exportSettings = argExportSettings;
            CloseDialogCommand = new SimpleCommand(_ => argCloseDialogAction(), true);
            // Whether the command can run is taken from the count at construction; it is not
            // re-evaluated as the collection changes. The dialog closes only when the export
            // action returns true, so a failed export leaves it open.
            ExportCommand = new SimpleCommand(
                _ =>
                {
                    if (argExportAction())
                    {
                        argCloseDialogAction();
                    }
                },
                m_imagesCount > 0);

            GridCommand = new BasicCommand(
                () =>
                {
                    LargePreviewActive = false;
                },
                true);
            ViewerCommand = new BasicCommand(
                () =>
                {
                    LargePreviewActive = true;
                },
                true);
            ViewerViewModel = new ExportViewerViewModel(argDocument, ThumbnailBrowserVm.ActiveCollection);
            // ExportProVersion has to be set before LargePreviewActive is read on the next line;
            // while it is still false the getter returns false and the viewer would start hidden.
            ExportProVersion = argExportProVersion;
            ViewerViewModel.ViewerShown = LargePreviewActive;
        }

        /// <summary>
        /// A double-click on a thumbnail changes to the large preview. In the non-pro version this
        /// has no effect.
        /// </summary>
        private void OnThumbnailDoubleClicked(object argSender, EventArgs argE)
        {
            if (!LargePreviewActive)
                LargePreviewActive = true;
        }

        /// <summary>
        /// Gets the number of images to export.
        /// </summary>
        private long m_imagesCount => ThumbnailBrowserVm.ActiveCollection?.FilteredVariantCount ?? 0;

        /// <summary>
        /// Gets a friendly string with the number of images (assuming singular/plural usage)
        /// </summary>
        public string NumberOfImages
        {
            get
            {
                // Exactly one image uses the singular text; zero and every other count use the
                // plural text, for example "0" or "12".
                return m_imagesCount == 1 ?
                    string.Format(Localize.LABEL_ONE_IMAGE, m_imagesCount) :
                    string.Format(Localize.LABEL_NUMBER_OF_IMAGES, m_imagesCount);
            }
        }

        public string ExportButtonLabel
        {
            get
            {
                // The singular label takes no count, while the plural label has the count filled
                // in.
                return m_imagesCount == 1
                   ? Localize.EXPORT_BUTTON_LABEL
                   : string.Format(Localize.EXPORT_BUTTON_LABEL_PLURAL, m_imagesCount);
            }
        }

        public bool AdvancedMode
        {
            get => ExportProVersion && m_exportSettings.AdvancedExportActive;
            set
            {
                if (!ExportProVersion)
                    return;

                // An unchanged value is ignored so the setting is not written again and no change
                // notification goes out.
                if (value == m_exportSettings.AdvancedExportActive)
                    return;

                m_exportSettings.AdvancedExportActive = value;
                OnPropertyChanged(nameof(AdvancedMode));
            }
        }
    }
}
