/*
 * Tests the export and output recipe view models and the default processing settings they fall
 * back on. Real default objects are used where their own rules are under test. Substitutes are
 * used where only the view model's reads and writes matter; their properties keep the values
 * assigned to them, which is how the tests read back what a view model wrote. Several tests raise
 * PropertyChanged on substituted settings to check that a view model follows changes made
 * elsewhere, and the capabilities in force decide which tabs appear.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Input;
using GARTARO.C1;
using GARTARO.C1.Core.DestinationProcessing;
using GARTARO.C1.Core.Keyword;
using GARTARO.C1.ViewModels.DestinationNaming;
using GARTARO.C1.ViewModels.Presenters;
using GARTARO.C1.ViewModels.Tools.Export;
using GARTARO.C1.ViewModels.Tools.Export.DefaultExportSettings;
using GARTARO.C1.ViewModels.Tools.Output;
using NSubstitute;
using Xunit;

namespace GARTARO.C1.ViewModels.Tests
{
    public class ExportTests
    {
        private static IBasicProcessingSettings NewDefaultBasicSettings()
        {
            // The class is internal; its static Default gives the settings the export tools fall back on.
            var type = typeof(ExportFormatAndSizeViewModel).Assembly.GetType(
                "GARTARO.C1.ViewModels.Tools.Export.DefaultExportSettings.DefaultBasicProcessingSettings")!;
            return (IBasicProcessingSettings)type.GetProperty("Default")!.GetValue(null)!;
        }

        /// <summary>
        /// One substitute stands in for all three float presenters. argHasPhotoshop controls the
        /// crop-to-path option; without it only two crop modes are offered.
        /// </summary>
        private static ExportAdjustmentsViewModel NewAdjustments(bool argHasPhotoshop = false)
        {
            var presenter = Substitute.For<IPrimaryVariantPropertyPresenter<float>>();
            return new ExportAdjustmentsViewModel(argHasPhotoshop, presenter, presenter, presenter);
        }

        private static IKeywordLibrary Library(Guid argUUID, string argName)
        {
            var library = Substitute.For<IKeywordLibrary>();
            library.UUID.Returns(argUUID);
            library.Name.Returns(argName);
            return library;
        }

        [Fact]
        public void DefaultBasicSettings_SetAutoOpenProgramKeepsNameAndPath()
        {
            var settings = NewDefaultBasicSettings();

            settings.SetAutoOpenProgram("Viewer", @"C:\Programs\Viewer.exe");

            Assert.Equal("Viewer", settings.AutoOpenProgramName);
            Assert.Equal(@"C:\Programs\Viewer.exe", settings.AutoOpenProgramPath);
            // A newly read Default has an empty path, so setting a path on the first object did
            // not change state shared with later reads.
            Assert.Equal(string.Empty, NewDefaultBasicSettings().AutoOpenProgramPath);
        }

        /// <summary>
        /// The menu offers the default settings' unit as px/cm and shows their resolution as 3.9,
        /// compared to six decimal places.
        /// </summary>
        [Fact]
        public void DefaultBasicSettings_ResolutionUnitIsOfferedAndClampedByResolutionMenu()
        {
            var menu = new OutputResolutionMenuViewModel { Settings = NewDefaultBasicSettings() };

            Assert.Equal("px/cm", menu.ResolutionUnitItem.Text);
            Assert.Equal(3.9, menu.Resolution, 6);
        }

        /// <summary>
        /// Only the location is reset: the root folder goes back to OriginalImage and the custom
        /// root and subfolder become empty. The file name pattern and the overwrite action are
        /// kept.
        /// </summary>
        [Fact]
        public void DefaultOutputDestinationSettings_ResetLocationSettingsClearsLocationOnly()
        {
            var settings = new DefaultOutputDestinationSettings
            {
                DestinationRootFolder = DestinationRootFolder.Custom,
                DestinationCustomRootFolder = @"D:\Out",
                DestinationSubFolder = "Jobs",
                DestinationFilename = "[Name]",
                FileOverwriteAction = ProcessedFileOverwriteAction.Skip
            };

            settings.ResetLocationSettings();

            Assert.Equal(DestinationRootFolder.OriginalImage, settings.DestinationRootFolder);
            Assert.Equal(string.Empty, settings.DestinationCustomRootFolder);
            Assert.Equal(string.Empty, settings.DestinationSubFolder);
            Assert.Equal("[Name]", settings.DestinationFilename);
            Assert.Equal(ProcessedFileOverwriteAction.Skip, settings.FileOverwriteAction);
        }

        /// <summary>
        /// Default hands out a new object on each read, so changing one leaves the next at 0. Its
        /// viewing-distance unit is among the offered Units, and a new adjustments view model
        /// selects centimetres.
        /// </summary>
        [Fact]
        public void DefaultAdjustmentsSettings_AreFreshEachTimeAndTheirUnitIsOffered()
        {
            var first = DefaultAdjustmentsProcessingSettings.Default;
            first.SharpeningOutputAmount = 42;

            Assert.Equal(0, DefaultAdjustmentsProcessingSettings.Default.SharpeningOutputAmount);
            Assert.Contains(ExportAdjustmentsViewModel.Units, u => u.Value == first.SharpeningOutputViewingDistanceUnit);
            Assert.Equal(SharpeningOutputViewingDistanceUnit.Centimeters, NewAdjustments().SelectedScaleUnit);
        }

        [Fact]
        public void RecipeItem_DoubleClickEntersEditMode()
        {
            var item = new RecipeItemViewModel("Web", true, true, false, 3);
            var changed = new List<string?>();
            item.PropertyChanged += (_, e) => changed.Add(e.PropertyName);

            // Double-clicking switches on EditMode and raises only that change; the name, active
            // flag and sort index keep the values from the constructor.
            item.DoubleClickCommand.Execute(null);

            Assert.True(item.EditMode);
            Assert.Equal(new[] { nameof(RecipeItemViewModel.EditMode) }, changed);
            Assert.Equal(("Web", true, 3), (item.Name, item.IsActive, item.SortIndex));
        }

        [Fact]
        public void ExportTokens_FormatCommandsHandTheirManagerOnAndResetResetsBoth()
        {
            var shown = new List<INamingManager>();
            var tool = new ExportTokensToolViewModel(shown.Add);
            var jobName = Substitute.For<INamingManager>();
            var subfolder = Substitute.For<INamingManager>();

            // Runs before any manager is set, so nothing is shown. Once managers are set, each
            // format command passes its own manager to the callback, and Reset resets each manager
            // once.
            tool.FormatJobnameCommand.Execute(null);
            tool.JobNameTokenNamingManager = jobName;
            tool.SubfolderTokenNamingManager = subfolder;
            tool.FormatJobnameCommand.Execute(null);
            tool.FormatSubfolderCommand.Execute(null);
            tool.Reset();

            Assert.Equal(new[] { jobName, subfolder }, shown);
            jobName.Received(1).ResetSettings();
            subfolder.Received(1).ResetSettings();
        }

        /// <summary>
        /// ForPrint shows the sliders and the viewing distance and hides the radius. Switching the
        /// settings to ForScreen and raising the change swaps those two and raises
        /// SelectedSharpeningMode again. Setting a mode on the view model writes it back to the
        /// settings.
        /// </summary>
        [Fact]
        public void ExportAdjustments_SharpeningModeDrivesSlidersAndFollowsSettings()
        {
            var vm = NewAdjustments();
            var settings = Substitute.For<IAdjustmentsProcessingSettings>();
            settings.SharpeningOutputControl = SharpeningOutputControl.ForPrint;
            vm.SelectedDestination = settings;

            Assert.Equal((true, false, true), (vm.IsSlidersVisible, vm.IsRadiusSliderVisible, vm.IsViewDistVisible));

            var changed = new List<string?>();
            vm.PropertyChanged += (_, e) => changed.Add(e.PropertyName);
            settings.SharpeningOutputControl = SharpeningOutputControl.ForScreen;
            settings.PropertyChanged += Raise.Event<PropertyChangedEventHandler>(settings,
                new PropertyChangedEventArgs(nameof(IAdjustmentsProcessingSettings.SharpeningOutputControl)));

            Assert.Equal((true, true, false), (vm.IsSlidersVisible, vm.IsRadiusSliderVisible, vm.IsViewDistVisible));
            Assert.Contains(nameof(ExportAdjustmentsViewModel.SelectedSharpeningMode), changed);

            vm.SelectedSharpeningMode = SharpeningOutputControl.Disable;
            Assert.Equal(SharpeningOutputControl.Disable, settings.SharpeningOutputControl);
        }

        [Fact]
        public void ExportAdjustments_ResetsToNewRecipeValuesAndIgnoresTinyChanges()
        {
            var vm = NewAdjustments();
            var settings = Substitute.For<IAdjustmentsProcessingSettings>();
            settings.SharpeningOutputAmount = 50;
            settings.SharpeningOutputRadius = 5;
            vm.SelectedDestination = settings;
            // A new recipe under the current capabilities; its values are the expected results of
            // the resets.
            var defaults = new DestinationProcessingSettings(GlobalCapabilities.Instance);

            vm.ResetAmountCommand.Execute(null);
            vm.ResetRadiusCommand.Execute(null);
            settings.SharpeningOutputThreshold = 0.5f;
            // Forgets the direct write above, so the next check sees only writes made by the view
            // model.
            settings.ClearReceivedCalls();
            // About 0.0000002 above the stored 0.5, which the view model is expected to treat as
            // no change and not write. The later 0.00001 step is written.
            vm.Threshold = 0.5000002f;
            settings.DidNotReceive().SharpeningOutputThreshold = Arg.Any<float>();
            vm.Threshold = 0.50001f;

            Assert.Equal(defaults.SharpeningOutputAmount, settings.SharpeningOutputAmount);
            Assert.Equal(defaults.SharpeningOutputRadius, settings.SharpeningOutputRadius);
            Assert.Equal(0.50001f, settings.SharpeningOutputThreshold);
        }

        /// <summary>
        /// With Photoshop, crop to path is enabled only while the PSD options are shown. Hiding
        /// them while it is selected disables it and sets the settings back to RespectCrop.
        /// </summary>
        [Fact]
        public void ExportAdjustments_CropToPathFollowsPsdOptions()
        {
            var vm = NewAdjustments(argHasPhotoshop: true);
            var settings = Substitute.For<IAdjustmentsProcessingSettings>();
            vm.SelectedDestination = settings;
            var cropToPath = vm.CropModes.Single(m => m.Value == CropExportMethod.CropToPath);

            Assert.False(cropToPath.IsEnabled);
            vm.ShowPsdOptions = true;
            Assert.True(cropToPath.IsEnabled);

            vm.SelectedCropMode = CropExportMethod.CropToPath;
            vm.ShowPsdOptions = false;

            Assert.False(cropToPath.IsEnabled);
            Assert.Equal(CropExportMethod.RespectCrop, settings.CropExportMethod);
            Assert.Equal(2, NewAdjustments().CropModes.Length);
        }

        /// <summary>
        /// Assigning settings to the menu clamps the resolution into the unit's range and labels
        /// the unit. 1 px/mm stays, 5000 px/mm drops to 393.7, 1000 px/cm stays and 5 px/in rises
        /// to 10.
        /// </summary>
        [Theory]
        [InlineData(ResolutionUnit.Pixels_Per_MM, 1.0, 1.0, "px/mm")]
        [InlineData(ResolutionUnit.Pixels_Per_MM, 5000.0, 393.7, "px/mm")]
        [InlineData(ResolutionUnit.Pixels_Per_CM, 1000.0, 1000.0, "px/cm")]
        [InlineData(ResolutionUnit.Pixels_Per_Inch, 5.0, 10.0, "px/in")]
        public void ResolutionMenu_ClampsToTheUnitsRange(ResolutionUnit argUnit, double argResolution, double argExpected, string argText)
        {
            var settings = Substitute.For<IResolutionProcessingSettings>();
            settings.ResolutionUnit = argUnit;
            settings.Resolution = argResolution;

            var menu = new OutputResolutionMenuViewModel { Settings = settings };

            Assert.Equal(argExpected, settings.Resolution, 6);
            Assert.Equal(argText, menu.ResolutionUnitItem.Text);
        }

        [Fact]
        public void OutputRecipeTool_LeavesOutTabsTheLicenceLacksAndMissingOnes()
        {
            var adjustments = new OutputRecipeAdjustmentsTabViewModel(false, null!, null!, null!);
            var metadata = new OutputRecipeMetadataTabViewModel();
            var watermark = Substitute.For<IWatermarkRecipeViewModel>();

            // The null first tab is left out, and so are the watermark and metadata tabs, because
            // the capabilities don't grant them; only the adjustments tab remains.
            var tool = new OutputRecipeToolViewModel(null, adjustments, metadata, watermark, false);

            // No licence is loaded, so neither watermark recipes nor IPTC keywords are granted.
            Assert.Equal(new object[] { adjustments }, tool.Tabs);
        }

        /// <summary>
        /// While both libraries are available, the selection follows the recipe's order, b then a.
        /// When b disappears it moves to the missing list but stays in the recipe, which is
        /// rewritten as a then b. When b comes back it is selected again, in the order the
        /// libraries are offered.
        /// </summary>
        [Fact]
        public void MetadataTab_KeepsUnavailableLibrariesInTheRecipe()
        {
            Guid a = Guid.NewGuid(), b = Guid.NewGuid();
            var libraryA = Library(a, "People");
            var libraryB = Library(b, "Places");
            var vm = new OutputRecipeMetadataTabViewModel();
            vm.RefreshAvailableLibraries(new[] { libraryA, libraryB });
            var settings = new DefaultMetadataProcessingSettings
            {
                MetadataSelectedLibrariesWhitelist = new[] { new MetadataKeywordLibraryEntry(b, "Places"), new MetadataKeywordLibraryEntry(a, "People") }
            };
            vm.SelectedDestination = settings;

            Assert.Equal(new[] { libraryB, libraryA }, vm.SelectedLibrariesWhitelist);

            vm.RefreshAvailableLibraries(new[] { libraryA });

            Assert.Equal(new[] { libraryA }, vm.SelectedLibrariesWhitelist);
            Assert.Equal(new[] { b }, vm.SelectedLibrariesWhitelistMissing.Select(e => e.UUID));
            Assert.Equal(new[] { a, b }, settings.MetadataSelectedLibrariesWhitelist.Select(e => e.UUID));

            vm.RefreshAvailableLibraries(new[] { libraryA, libraryB });

            Assert.Equal(new[] { libraryA, libraryB }, vm.SelectedLibrariesWhitelist);
            Assert.False(vm.AreSelectedLibrariesWhitelistMissing);
            Assert.Equal(new[] { a, b }, settings.MetadataSelectedLibrariesWhitelist.Select(e => e.UUID));
        }

        /// <summary>
        /// Toggling a selected library removes it from both the selection and the recipe, leaving
        /// only the missing b. Toggling again adds it back, and clearing the missing libraries
        /// drops b, leaving a alone.
        /// </summary>
        [Fact]
        public void MetadataTab_ToggleAndClearMissingWriteTheRecipe()
        {
            Guid a = Guid.NewGuid(), b = Guid.NewGuid();
            var libraryA = Library(a, "People (renamed)");
            var vm = new OutputRecipeMetadataTabViewModel();
            vm.RefreshAvailableLibraries(new[] { libraryA });
            var settings = new DefaultMetadataProcessingSettings
            {
                MetadataSelectedLibrariesWhitelist = new[] { new MetadataKeywordLibraryEntry(a, "People"), new MetadataKeywordLibraryEntry(b, "Gone") }
            };
            vm.SelectedDestination = settings;

            // Entries are matched by UUID, so the renamed library is recognised and taken out.
            vm.ToggleSelectedKeywordLibraryCommand.Execute(libraryA);
            Assert.Empty(vm.SelectedLibrariesWhitelist);
            Assert.Equal(new[] { b }, settings.MetadataSelectedLibrariesWhitelist.Select(e => e.UUID));

            vm.ToggleSelectedKeywordLibraryCommand.Execute(libraryA);
            vm.ClearMissingLibrariesCommand.Execute(null);

            Assert.False(vm.AreSelectedLibrariesWhitelistMissing);
            Assert.Equal(new[] { a }, settings.MetadataSelectedLibrariesWhitelist.Select(e => e.UUID));
        }

        /// <summary>
        /// A change of MetadataIncludeRating on the settings is raised only as
        /// IncludeRatingAndColor, and the keywords-mode command writes its argument to the
        /// settings.
        /// </summary>
        [Fact]
        public void MetadataTab_RelaysSettingsUnderItsOwnNames()
        {
            var vm = new OutputRecipeMetadataTabViewModel();
            var settings = Substitute.For<IMetadataProcessingSettings>();
            settings.MetadataSelectedLibrariesWhitelist.Returns(new List<MetadataKeywordLibraryEntry>());
            vm.SelectedDestination = settings;
            var changed = new List<string?>();
            vm.PropertyChanged += (_, e) => changed.Add(e.PropertyName);

            settings.PropertyChanged += Raise.Event<PropertyChangedEventHandler>(settings,
                new PropertyChangedEventArgs(nameof(IMetadataProcessingSettings.MetadataIncludeRating)));
            vm.SetIncludeKeywordsModeCommand.Execute(MetadataIncludeKeywordsMode.SelectedLibraries);

            Assert.Equal(new[] { nameof(OutputRecipeMetadataTabViewModel.IncludeRatingAndColor) }, changed);
            Assert.Equal(MetadataIncludeKeywordsMode.SelectedLibraries, settings.MetadataIncludeKeywords);
        }
    }
}
