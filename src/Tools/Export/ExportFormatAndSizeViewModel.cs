/*
 * Presents the file format, TIFF bit depth and JPEG quality of one processing-settings object to
 * the export tool, and hands that same object to five output menu view models that each manage one
 * part of it. Assigning SelectedDestination swaps the object, moves a weak change subscription
 * onto it and raises a change for every property. Later changes on the object arrive in
 * SelectedDestination_PropertyChanged, which re-raises only the properties that depend on the
 * changed one. The capability flags are read from the current format's descriptor on each access,
 * and Dispose points everything back at the fallback settings.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using GARTARO.C1.Common.ColorProfiles;
using GARTARO.C1.Core.DestinationProcessing;
using GARTARO.C1.Framework;
using GARTARO.C1.Framework.MVVM;
using GARTARO.C1.Framework.TestFrameworkServiceLocator;
using GARTARO.C1.Plugins;
using GARTARO.C1.ViewModels.Collections;
using GARTARO.C1.ViewModels.MVVM;
using GARTARO.C1.ViewModels.Tools.Output;
using GARTARO.ModelCoreWrapper;

namespace GARTARO.C1.ViewModels.Tools.Export
{
    [TestFrameworkServiceLocatable(isMergeable: false)]
    public class ExportFormatAndSizeViewModel : ToolContentViewModelBase, IDisposable
    {
        /// <summary>
        /// Shared default settings used whenever no destination is given, so the getters below
        /// always read from a non-null object.
        /// </summary>
        private readonly IBasicProcessingSettings m_fallbackSettings = DefaultExportSettings.DefaultBasicProcessingSettings.Default;
        private IBasicProcessingSettings m_selectedDestination;

        public OutputTiffCompressionMenuViewModel OutputTiffCompressionMenuViewModel { get; }
        public OutputColorProfileMenuViewModel OutputColorProfileMenuViewModel { get; }
        public OutputResolutionMenuViewModel OutputResolutionMenuViewModel { get; }
        public OutputScaleMenuViewModel OutputScaleMenuViewModel { get; }
        public OutputAutoOpenMenuViewModel OutputAutoOpenMenuViewModel { get; }
        public bool SupportsAutoOpen { get; }

        public ExportFormatAndSizeViewModel(IOutputColorProfilesSource argColorProfilesSource,
                                            Action argDestinationDocumentManagerCheckForDefault,
                                            IListOfActionProviders argActionProviders,
                                            Func<string, PluginAction> argGetCustomProgramAction,
                                            bool argSupportsAutoOpen,
                                            bool argPhotoshopExportCapability)
        {
            // Start on the fallback so the getters never meet null; no change handler is attached
            // here, so edits to the fallback before the first SelectedDestination assignment are
            // not re-raised.
            m_selectedDestination = m_fallbackSettings;
            // The predicate reads TiffBits and Format through SelectedDestination when it is
            // called, so it follows whichever destination is current; for example, an 8-bit TIF
            // gives false.
            OutputTiffCompressionMenuViewModel =
                new OutputTiffCompressionMenuViewModel(() => TiffBits == 16 && Format == FileFormat.TIF);
            OutputColorProfileMenuViewModel =
                new OutputColorProfileMenuViewModel(argColorProfilesSource, argDestinationDocumentManagerCheckForDefault);
            OutputResolutionMenuViewModel = new OutputResolutionMenuViewModel();
            OutputScaleMenuViewModel = new OutputScaleMenuViewModel();
            OutputAutoOpenMenuViewModel = new OutputAutoOpenMenuViewModel(argActionProviders, argGetCustomProgramAction, argSupportsAutoOpen);
            SupportsAutoOpen = argSupportsAutoOpen;

            // PSD is offered only when argPhotoshopExportCapability is true, and every other
            // descriptor passes the filter.
            SetFormats(d => d.DeveloperFileType != FileFormat.PsdExt || argPhotoshopExportCapability);
        }

        /// <summary>
        /// Pass-through to the auto-open menu, which owns the browse callback.
        /// </summary>
        public System.Func<string, string> BrowseForFile
        {
            get => OutputAutoOpenMenuViewModel.BrowseForFile;
            set => OutputAutoOpenMenuViewModel.BrowseForFile = value;
        }

        public IBasicProcessingSettings SelectedDestination
        {
            get => m_selectedDestination;
            set
            {
                // The handler is removed from the previous source before the swap, so the old
                // destination can no longer raise change events here.
                System.ComponentModel.PropertyChangedEventManager.RemoveHandler(m_selectedDestination, SelectedDestination_PropertyChanged, string.Empty);
                // A null value selects the fallback, keeping every getter on a real object.
                m_selectedDestination = value ?? m_fallbackSettings;
                // The empty property name subscribes to all property changes of the new source.
                // The weak event manager means the destination's event does not keep this view
                // model alive.
                System.ComponentModel.PropertyChangedEventManager.AddHandler(m_selectedDestination, SelectedDestination_PropertyChanged, string.Empty);
                OutputTiffCompressionMenuViewModel.Settings = value;
                OutputColorProfileMenuViewModel.Settings = value;
                OutputResolutionMenuViewModel.Settings = value;
                OutputScaleMenuViewModel.Settings = value;
                OutputAutoOpenMenuViewModel.Settings = value;
                OnPropertyChanged(string.Empty); // since we've changed the source, update every property
            }
        }

        public FileFormat Format
        {
            get => SelectedDestination.FileType;
            set => SelectedDestination.FileType = value;
        }

        public ImmutableTextValuePair<FileFormat>[] Formats { get; private set; }

        [MemberNotNull(nameof(Formats))]
        public void SetFormats(Func<DeveloperFileTypeDescriptor, bool> argFormatSelector)
        {
            // Keeps descriptor order, applies the selector and drops null entries.
            var selectedDescriptors = DeveloperFileTypeDescriptor.Descriptors.Where(argFormatSelector).NoNulls();
            Formats = selectedDescriptors
                .Select(d => new ImmutableTextValuePair<FileFormat>(d.DeveloperFileType, d.DisplayName))
                .ToArray();
            // Format is raised too, so a bound selector can match the current file type against
            // the new list.
            OnPropertyChanged(nameof(Formats));
            OnPropertyChanged(nameof(Format));
        }

        public int TiffBits
        {
            get => SelectedDestination.TiffBits;
            set
            {
                SelectedDestination.TiffBits = value;
            }
        }

        /// <summary>
        /// True only when the descriptor of the current format declares 8-or-16 bits per pixel.
        /// </summary>
        public bool SupportsTiffBits => DeveloperFileTypeDescriptor.GetDescriptor(Format).SupportedBitsPerPixel == DeveloperFileTypeDescriptor.BitsPerPixel._8_OR_16;

        /// <summary>
        /// Fixed choices whose values are the bit depths written to TiffBits.
        /// </summary>
        public ImmutableTextValuePair<int>[] SelectableTiffBits { get; } = new[]
        {
            new ImmutableTextValuePair<int>(8, "8 bit"),
            new ImmutableTextValuePair<int>(16, "16 bit")
        };

        public int JpegQuality
        {
            get => SelectedDestination.JpegQuality;
            set => SelectedDestination.JpegQuality = value;
        }

        /// <summary>
        /// Each flag is recomputed from the current format's descriptor on every read. Bindings
        /// learn of a change only when the FileType case below raises these names.
        /// </summary>
        public bool SupportsSettingQuality => DeveloperFileTypeDescriptor.GetDescriptor(Format).SupportsSettingQuality;
        public bool SupportsSettingCompression => DeveloperFileTypeDescriptor.GetDescriptor(Format).SupportsSettingCompression;
        public bool SupportsSettingColorProfile => DeveloperFileTypeDescriptor.GetDescriptor(Format).SupportsSettingColorProfile;
        public bool SupportsSettingResolution => DeveloperFileTypeDescriptor.GetDescriptor(Format).SupportsSettingResolution;
        public bool SupportsSettingScale => DeveloperFileTypeDescriptor.GetDescriptor(Format).SupportsSettingScale;

        private void SelectedDestination_PropertyChanged(object argSender, System.ComponentModel.PropertyChangedEventArgs argE)
        {
            // A null argument, or a property name not listed here, matches no case and is ignored.
            switch (argE?.PropertyName)
            {
                // DestinationAll signals that the whole destination changed, so an empty name
                // refreshes every bound property.
                case nameof(SelectedDestination.DestinationAll):
                    OnPropertyChanged(string.Empty); // all properties could have changed
                    return;

                // A new file type changes which settings apply, so every flag derived from Format
                // is re-raised, and the TIFF compression menu is re-evaluated.
                case nameof(SelectedDestination.FileType):
                    OnPropertyChanged(nameof(Format));
                    OnPropertyChanged(nameof(SupportsTiffBits));
                    OnPropertyChanged(nameof(SupportsSettingQuality));
                    OnPropertyChanged(nameof(SupportsSettingCompression));
                    OnPropertyChanged(nameof(SupportsSettingColorProfile));
                    OnPropertyChanged(nameof(SupportsSettingResolution));
                    OnPropertyChanged(nameof(SupportsSettingScale));
                    OutputAutoOpenMenuViewModel.RefreshAutoOpenMenuItems(); // this is somewhat ugly, but cheap to allow for unhandled manual changes to S.FileType to work
                    OutputTiffCompressionMenuViewModel.Update();
                    return;

                // TiffBits feeds the compression predicate, so the menu is updated as well; for
                // example, switching a TIF from 16 to 8 bits turns the predicate false.
                case nameof(SelectedDestination.TiffBits):
                    OnPropertyChanged(nameof(TiffBits));
                    OutputTiffCompressionMenuViewModel.Update();
                    return;

                // Quality has no derived flags, so only its own property is raised.
                case nameof(SelectedDestination.JpegQuality):
                    OnPropertyChanged(nameof(JpegQuality));
                    return;
            }
        }

        /// <summary>
        /// Runs the full SelectedDestination setter. This removes the handler from the current
        /// destination, subscribes to the fallback and passes the fallback to all five menus.
        /// </summary>
        public void Dispose()
        {
            SelectedDestination = m_fallbackSettings; // just reduce reference counts and detach, since this object will exist until the next export anyway.
        }
    }
}
