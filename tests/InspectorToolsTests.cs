/*
 * Unit tests for the inspector tool view models and the helpers around them. Each test scripts
 * NSubstitute substitutes, drives one object, then checks the values it reports or the calls it
 * made on the substitutes. The subjects are the tool header, tool commands and resetters, auto
 * adjust settings, the keystone tool, the curve and haze colour pickers, and the collection menu
 * helper. Several tests change a captured local or a substitute's answer after construction, which
 * shows that the subject reads those sources again on every access. Two private helpers at the end
 * build named collection substitutes and a document whose primary variant has no active layer.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Input;
using GARTARO.C1.Common;
using GARTARO.C1.Core;
using GARTARO.C1.Core.LocalAdjustments;
using GARTARO.C1.Core.ModelEntities;
using GARTARO.C1.ImageCoreWrapper.CoordinateSystem;
using GARTARO.C1.ImageCoreWrapper.Dehaze;
using GARTARO.C1.ImageCoreWrapper.LocalAdjustments;
using GARTARO.C1.Localization;
using GARTARO.C1.ViewModels.AutoAdjust;
using GARTARO.C1.ViewModels.CursorTools;
using GARTARO.C1.ViewModels.Menu;
using GARTARO.C1.ViewModels.Tools;
using GARTARO.C1.ViewModels.Tools.InspectorTool;
using GARTARO.C1.ViewModels.Tools.InspectorTool.LayerSupport;
using GARTARO.C1.ViewModels.Tools.Keystone;
using GARTARO.C1.ViewModels.Viewer.Layers.Picker;
using GARTARO.ModelCoreWrapper;
using NSubstitute;
using Xunit;

namespace GARTARO.C1.ViewModels.Tests
{
    /// <summary>
    /// The class has no fields, and each test builds its own substitutes, so no state carries over
    /// from one test to another.
    /// </summary>
    public class InspectorToolsTests
    {
        [Fact]
        public void InspectorToolHeader_ActionMenuNeedsAGeneratorWithItems()
        {
            // The generator is set to have items, so the header built with it should offer an
            // action menu.
            var items = new[] { Substitute.For<IMenuItemViewModel>() };
            var generator = Substitute.For<IActionMenuGenerator>();
            generator.Generate().Returns(items);
            generator.HasItems.Returns(true);
            var withMenu = new InspectorToolHeaderViewModel("Curves", generator);
            // This header gets no generator and stands for a tool without an action menu.
            var withoutMenu = new InspectorToolHeaderViewModel("Curves");

            Assert.True(withMenu.SupportsActionMenu);
            // Assert.Same checks that the header hands back the generator's own array, not a copy.
            Assert.Same(items, withMenu.GenerateActionMenuItems());
            Assert.False(withoutMenu.SupportsActionMenu);
            Assert.Empty(withoutMenu.GenerateActionMenuItems());
            // HasItems changes after construction and SupportsActionMenu follows it, so the header
            // asks the generator on every read.
            generator.HasItems.Returns(false);
            Assert.False(withMenu.SupportsActionMenu);
        }

        /// <summary>
        /// Only an ampersand pair with a space on each side collapses, as in "Light &amp;&amp;
        /// Shadow" becoming "Light &amp; Shadow". "A&amp;&amp;B" has no spaces and keeps both
        /// characters.
        /// </summary>
        [Theory]
        [InlineData("Light && Shadow", "Light & Shadow")]
        [InlineData("A&&B", "A&&B")]
        public void InspectorToolHeader_SpacedDoubleAmpersandBecomesOne(string argHeader, string argExpected)
        {
            Assert.Equal(argExpected, new InspectorToolHeaderViewModel(argHeader).Header);
        }

        [Fact]
        public void InspectorToolHeader_LayerMessagesRaiseTheStateTheLayerLogicGives()
        {
            // An unconfigured substitute answers false for every bool, so the layer logic starts
            // by reporting that the layer cannot be adjusted.
            var layerSupport = Substitute.For<ILayerSupportLogic>();
            var header = new InspectorToolHeaderViewModel("Dehaze", argLayerSupport: layerSupport);
            var changed = new List<string?>();
            header.PropertyChanged += (_, e) => changed.Add(e.PropertyName);

            // Three messages give five property names, in exactly this order, so the assertion
            // below also pins the sequence of the notifications.
            header.Handle(new LayerCanBeAdjustedUpdatedMessage());
            header.Handle(new IsEditableBackgroundSelectedMessage());
            header.Handle(new WorkOnActiveLayersUpdatedMessage());

            Assert.Equal(new[] { "CanLayerBeAdjusted", "CanReset", "IsEditableBackgroundSelected", "PerformReset", "WorkOnActiveLayers" }, changed);
            Assert.False(header.CanLayerBeAdjusted);
            // The header reads the layer logic again here instead of keeping the first answer, so
            // its value flips once the substitute says true.
            layerSupport.CanLayerBeAdjusted().Returns(true);
            Assert.True(header.CanLayerBeAdjusted);
        }

        [Fact]
        public void InspectorToolHeader_WithoutLayerLogicIsNeverBlockedByLayers()
        {
            // No layer logic is passed, only a stop-reset command. The header should then count as
            // adjustable and resettable, support reset, and not support auto adjust.
            var header = new InspectorToolHeaderViewModel("Metadata", argStopPerformReset: Substitute.For<ICommand>());

            Assert.True(header.CanLayerBeAdjusted);
            Assert.True(header.CanReset);
            Assert.False(header.WorkOnActiveLayers);
            Assert.True(header.SupportsReset);
            Assert.False(header.SupportsAutoAdjust);
        }

        [Fact]
        public void InspectorToolHeader_DisabledWhenTheActiveLayerCannotBeAdjusted()
        {
            // The document's primary variant starts with no active layer, which puts the header on
            // the editable background.
            var (document, variant) = NewDocument();
            var editable = true;
            var header = new InspectorToolHeaderViewModel("Dehaze",
                argLayerSupport: new LayerSupportLogic(() => document, _ => editable, CoProcessingEngine.None));

            Assert.True(header.CanLayerBeAdjusted);
            Assert.True(header.IsEditableBackgroundSelected);
            Assert.False(header.WorkOnActiveLayers);

            // An active layer makes the header work on layers and leave the background.
            variant.LocalAdjustmentsLayers.ActiveLayer.Returns(new CoreLocalAdjustmentsLayer("Layer", CoreCloneMethod.Adjustment));
            Assert.True(header.WorkOnActiveLayers);
            Assert.True(header.CanLayerBeAdjusted);
            Assert.False(header.IsEditableBackgroundSelected);

            // Once the predicate says the layer is not editable, the header blocks both adjustment
            // and reset.
            editable = false;
            Assert.False(header.CanLayerBeAdjusted);
            Assert.False(header.CanReset);
            editable = true;
            // The predicate is editable again, but a read-only document still blocks adjustment on
            // its own.
            document.IsReadonly.Returns(true);
            Assert.False(header.CanLayerBeAdjusted);
        }

        [Fact]
        public void BasicToolCommand_DelegateToolTipIsReadEachTime()
        {
            var text = "Reset";
            // One command gets a delegate and the other a string fixed when it is built. Changing
            // text afterwards tells the two apart.
            var computed = new BasicToolCommand(Substitute.For<ICommand>(), () => text);
            var fixedText = new BasicToolCommand(Substitute.For<ICommand>(), text);

            text = "Reset all";

            Assert.Equal("Reset all", computed.ToolTip);
            Assert.Equal("Reset", fixedText.ToolTip);
        }

        [Fact]
        public void ConditionalResetter_ResetsAndStopsPreviewOnlyWhileAllowed()
        {
            var resets = 0;
            var stops = 0;
            var allowed = false;
            // Calls made while allowed is false must not reach the inner resetter. After the
            // switch, each call goes through once, so both counters end at 1.
            var resetter = new ConditionalResetter(new ActionResetter(() => resets++, () => stops++), () => allowed);

            resetter.Reset();
            resetter.StopPreviewingReset();
            allowed = true;
            resetter.Reset();
            resetter.StopPreviewingReset();

            Assert.Equal(1, resets);
            Assert.Equal(1, stops);
        }

        [Fact]
        public void AutoAdjustSettings_DefaultsAndKeystoneGoToTheCoreAsVerticalOnly()
        {
            var settings = AutoAdjustSettings.NewDefault();
            // The defaults leave keystone off, so it is switched on here to check how it maps to
            // the core parameters.
            settings.AutoKeystone = true;

            var parameters = settings.ToCalculateAutoAdjustParameters();
            // NewAllFalse should turn every flag off, including the ones the defaults switch on.
            var none = AutoAdjustSettings.NewAllFalse().ToCalculateAutoAdjustParameters();

            // The defaults turn on exposure, HDR and levels. Setting AutoKeystone maps only to the
            // vertical keystone, never to horizontal, both, or camera data.
            Assert.True(parameters.AutoExposure && parameters.AutoHDR && parameters.AutoLevels && parameters.AutoKeystoneVertical);
            Assert.False(parameters.AutoWhiteBalance || parameters.AutoRotation || parameters.AutoBrightnessContrast || parameters.AutoDustRemoval);
            Assert.False(parameters.AutoKeystoneHorizontal || parameters.AutoKeystoneBoth || parameters.AutoKeystoneUsingCameraData);
            Assert.False(none.AutoExposure || none.AutoHDR || none.AutoLevels || none.AutoKeystoneVertical);
        }

        [Fact]
        public void KeystoneTool_AutoKeystoneFollowsTheLastKeystoneCursorTool()
        {
            var vertical = Substitute.For<ICommand>();
            var both = Substitute.For<ICommand>();
            var cameraData = Substitute.For<ICommand>();
            var document = Substitute.For<ICaptureOneDocument>();
            // The tool starts with a cursor tool that is not a keystone tool.
            var keystone = new KeystoneToolViewModel(CursorTool.CurvePointPicker)
            {
                AutoKeystoneVerticalCommand = vertical,
                AutoKeystoneBothCommand = both,
                AutoKeystoneCameraDataCommand = cameraData
            };
            // SetDocument subscribes the tool once to the document's message bus, and that is how
            // the Handle calls below get their messages in the program.
            keystone.SetDocument(document);

            // Of the two applies, one runs before and one after the rectangular keystone tool
            // becomes the last keystone tool. Between them they execute the vertical command and
            // the both command once each.
            keystone.ApplyAutoKeystoneCommand.Execute(null);
            keystone.Handle(new ActiveCursorToolChangedMessage(CursorTool.KeystoneRectangular));
            // The brush is not a keystone tool, so it leaves LastSelectedKeystoneCursorTool at
            // KeystoneRectangular.
            keystone.Handle(new ActiveCursorToolChangedMessage(CursorTool.LocalAdjustmentsBrush));
            keystone.ApplyAutoKeystoneCommand.Execute(null);
            keystone.ApplyCameraDataCommand.Execute(null);

            document.MessageBus.Received(1).Subscribe(keystone);
            vertical.Received(1).Execute(null);
            both.Received(1).Execute(null);
            cameraData.Received(1).Execute(null);
            Assert.Equal(CursorTool.KeystoneRectangular, keystone.LastSelectedKeystoneCursorTool);
        }

        [Fact]
        public void CurvePicker_AddsThePointOnTheCurveToTheActiveLayer()
        {
            var variant = Substitute.For<ICoreVariant>();
            var layer = new CoreLocalAdjustmentsLayer("Layer", CoreCloneMethod.Adjustment, argVariant: variant);
            variant.LocalAdjustmentsLayers.ActiveLayer.Returns(layer);
            // The active layer holds a luma curve with a middle point at (0.5, 0.7).
            layer.SetValue("GradationCurveY", new[] { new PointF(0, 0), new PointF(0.5f, 0.7f), new PointF(1, 1) });

            // With these flags the point goes to the active layer's "GradationCurveY". Its Y is
            // interpolated on the segment from (0,0) to (0.5,0.7): 0.25 / 0.5 * 0.7 = 0.35.
            new CurvePickerViewModel().PickCurvePoint(variant, 0.25f, false, true);

            var points = layer.GetValue<PointF[]>("GradationCurveY");
            Assert.Equal(new[] { 0f, 0.25f, 0.5f, 1f }, points.Select(o => o.X));
            Assert.Equal(0.35f, points[1].Y, 5);
            // The variant itself must get no curve write, because the change lands only on the
            // layer.
            variant.DidNotReceiveWithAnyArgs().SetValue<PointF[]>(default!, default!);
        }

        [Theory]
        [InlineData(0.51f, 3)]
        [InlineData(1f, 3)]
        [InlineData(0.32f, 18)]
        public void CurvePicker_RejectsPointsNearOthersOutsideTheEndsOrBeyondTheLimit(float argLuminance, int argPointCount)
        {
            var variant = Substitute.For<ICoreVariant>();
            // This builds an identity curve with argPointCount evenly spaced points. For 3 points
            // that is 0, 0.5 and 1, so 0.51 is only 0.01 from the middle point, and 1 sits on the
            // end point.
            var curve = Enumerable.Range(0, argPointCount).Select(i => new PointF(i / (argPointCount - 1f), i / (argPointCount - 1f))).ToArray();
            // The 18-point case is the one the test name files under the point limit. Every case
            // must leave the variant without a curve write.
            variant.GetValue<PointF[]>("GradationCurve").Returns(curve);

            new CurvePickerViewModel().PickCurvePoint(variant, argLuminance, true, false);

            variant.DidNotReceiveWithAnyArgs().SetValue<PointF[]>(default!, default!);
        }

        [Fact]
        public void CurvePicker_WithoutACurveStartsFromTheIdentityOnTheVariant()
        {
            var variant = Substitute.For<ICoreVariant>();
            variant.LocalAdjustmentsLayers.ActiveLayer.Returns(new CoreLocalAdjustmentsLayer("Layer", CoreCloneMethod.Adjustment));
            // With no stored curve, the picker should start from the identity curve. With these
            // flags it writes to the variant even though an active layer exists.
            variant.GetValue<PointF[]>("GradationCurve").Returns((PointF[])null!);

            new CurvePickerViewModel().PickCurvePoint(variant, 0.4f, true, false);

            // The expected curve is the identity ends plus the picked luminance on the diagonal,
            // (0.4, 0.4), kept in X order.
            variant.Received(1).SetValue("GradationCurve", Arg.Is<PointF[]>(p =>
                p.SequenceEqual(new[] { new PointF(0, 0), new PointF(0.4f, 0.4f), new PointF(1, 1) })));
        }

        [Fact]
        public void HazeColorPicker_SetsThePickedColorInsideAnUndoGroup()
        {
            var variant = Substitute.For<ICoreVariant>();
            var scope = Substitute.For<IDisposable>();
            variant.UndoManager.UndoGroupingKeepAllScope("Set DehazeColor").Returns(scope);
            // There is no active layer, so the colour has to be set on the variant.
            variant.LocalAdjustmentsLayers.ActiveLayer.Returns((CoreLocalAdjustmentsLayer?)null);
            var picked = new ColorRGB(0.2f, 0.3f, 0.4f);
            // The name formatter builds the undo label "Set DehazeColor". The sampler returns the
            // picked colour only for X above 0.5, and the undefined haze colour everywhere else.
            var picker = new HazeColorPickerViewModel(n => "Set " + n, (_, c) => c.X > 0.5 ? picked : DehazeOperations.UndefinedHazeColor);

            // The first pick samples at X 0.1, gets the undefined colour, and should change
            // nothing.
            picker.PickHazeColor(variant, new CanvasCoordinate(0.1, 0.1));
            picker.PickHazeColor(variant, new CanvasCoordinate(0.6, 0.1));

            // The scope is opened before the value is set and disposed after it, so the whole
            // change forms one undo step.
            Received.InOrder(() =>
            {
                variant.UndoManager.UndoGroupingKeepAllScope("Set DehazeColor");
                variant.SetValue("DehazeColor", picked);
                scope.Dispose();
            });
            // Only one undo group is opened in total, so the undefined sample opened none.
            variant.UndoManager.Received(1).UndoGroupingKeepAllScope(Arg.Any<string>());
        }

        [Fact]
        public void CollectionMenuHelper_SessionFixedCollectionsAreNamedAndServed()
        {
            var session = Substitute.For<ISessionDocument>();
            var captureFolder = Collection<IFolderCollection>("Capture");
            captureFolder.IsOnline.Returns(true);
            var selects = Collection<IFolderCollection>("Selects");
            var output = Collection<IFolderCollection>("Output");
            session.CaptureFolderCollection.Returns(captureFolder);
            session.SelectsFolderCollection.Returns(selects);
            session.OutputFolderCollection.Returns(output);
            // Only Selects is marked as served. The other collections get the substitute's default
            // answer of false.
            session.IsValidServedCollection(selects).Returns(true);
            var items = new List<CollectionMenuItem>();

            new CollectionMenuHelper().AddSessionFixedCollections(items, session);

            // The capture folder needs a licensed feature, and the output folder is not served.
            Assert.Equal(new[] { I18N.TITLE_SELECTS_FOLDER }, items.Select(i => i.Name));
            // The served Selects item uses a localized title rather than the collection's own
            // name, and keeps a reference to that collection.
            Assert.Same(selects, items[0].Collection);
        }

        [Fact]
        public void CollectionMenuHelper_SessionListsEachKindWithoutCloudCollections()
        {
            var folder = Collection<IFolderCollection>("Folder");
            var album = Collection<IAlbumCollection>("Album");
            var smart = Collection<ISmartCollection>("Smart");
            // This substitute is both an album and a cloud collection, and it must be left out of
            // the album list.
            var cloudAlbum = Substitute.For<IAlbumCollection, ICloudCollection>();
            var session = Substitute.For<ISessionDocument>();
            session.Collections.Returns(new ICollection[] { folder, cloudAlbum, album, smart });
            var helper = new CollectionMenuHelper();
            var favorites = new List<CollectionMenuItem>();
            var albums = new List<CollectionMenuItem>();
            var smartAlbums = new List<CollectionMenuItem>();

            helper.AddSessionFavorites(favorites, session);
            helper.AddSessionAlbums(albums, session);
            helper.AddSessionSmartAlbums(smartAlbums, session);

            // Folders go to favorites, plain albums to albums, and smart collections to smart
            // albums, with each list taking only its own kind.
            Assert.Equal(new[] { "Folder" }, favorites.Select(i => i.Name));
            Assert.Equal(new[] { "Album" }, albums.Select(i => i.Name));
            Assert.Equal(new[] { "Smart" }, smartAlbums.Select(i => i.Name));
        }

        [Fact]
        public void CollectionMenuHelper_EmptySessionGivesNoItems()
        {
            var session = Substitute.For<ISessionDocument>();
            session.Collections.Returns(Array.Empty<ICollection>());
            // Null fixed collections and an empty collection list must be skipped without an
            // error, leaving the item list empty.
            session.CaptureFolderCollection.Returns((IFolderCollection?)null);
            session.SelectsFolderCollection.Returns((IFolderCollection?)null);
            session.OutputFolderCollection.Returns((IFolderCollection?)null);
            var helper = new CollectionMenuHelper();
            var items = new List<CollectionMenuItem>();

            helper.AddSessionFixedCollections(items, session);
            helper.AddSessionFavorites(items, session);
            helper.AddSessionAlbums(items, session);

            Assert.Empty(items);
        }

        [Fact]
        public void CollectionMenuHelper_CatalogAlbumTreeKeepsOnlyBranchesWithAlbums()
        {
            var album = Collection<IAlbumCollection>("Album");
            var emptyFolder = Collection<IFolderCollection>("Empty");
            // This tree holds a folder with an album and an empty folder inside, plus a separate
            // folder that contains nothing.
            var group = Collection<IFolderCollection>("Group", album, emptyFolder);
            var lonelyFolder = Collection<IFolderCollection>("Lonely");
            var catalog = Substitute.For<ICatalogDocument>();
            catalog.Collections.Returns(new ICollection[] { group, lonelyFolder });
            // Every collection counts as served, so what the helper prunes depends only on which
            // branches hold an album.
            catalog.IsValidServedCollection(Arg.Any<ICollection>()).Returns(true);
            var items = new List<CollectionMenuItem>();

            new CollectionMenuHelper().AddCatalogUserAlbumCollections(items, catalog);

            // Only the group survives, with just the album as its child. The empty folder and the
            // lone folder are dropped.
            var only = Assert.Single(items);
            Assert.Equal("Group", only.Name);
            Assert.Equal(new[] { "Album" }, only.CollectionMenuItemChildren.Select(i => i.Name));
        }

        [Fact]
        public void CollectionMenuHelper_CatalogFixedCollectionsSkipUnlicensedCapture()
        {
            var catalog = Substitute.For<ICatalogDocument>();
            catalog.IsValidServedCollection(Arg.Any<ICollection>()).Returns(true);
            var allImages = Collection<ICollection>("All Images");
            var recentCaptures = Collection<ICollection>("Recent Captures");
            var capture = Collection<ICollection>("Capture");
            var outputs = Collection<ICollection>("Outputs");
            catalog.AllImagesCollection.Returns(allImages);
            // Recent imports and Selects are null and must be skipped.
            catalog.RecentImportsCollection.Returns((ICollection?)null);
            catalog.RecentCapturesCollection.Returns(recentCaptures);
            catalog.CaptureCollection.Returns(capture);
            catalog.SelectsCollection.Returns((ICollection?)null);
            catalog.OutputsCollection.Returns(outputs);
            var items = new List<CollectionMenuItem>();

            new CollectionMenuHelper().AddCatalogFixedCollections(items, catalog);

            // Recent captures and capture are left out of the list. The outputs collection appears
            // under the localized output folder title, and all images appears as "All Images".
            Assert.Equal(new[] { "All Images", I18N.OUTPUT_FOLDER }, items.Select(i => i.Name));
        }

        /// <summary>
        /// This creates a named collection substitute. With no children passed, its Collections
        /// property returns an empty array.
        /// </summary>
        private static T Collection<T>(string argName, params ICollection[] argChildren) where T : class, ICollection
        {
            var collection = Substitute.For<T>();
            collection.Name.Returns(argName);
            collection.Collections.Returns(argChildren);
            return collection;
        }

        /// <summary>
        /// This returns a document whose primary selected variant has no active layer. NSubstitute
        /// creates the PrimarySelectedCollectionSelection substitute automatically, which lets the
        /// chained Returns work.
        /// </summary>
        private static (ICaptureOneDocument Document, IVariant Variant) NewDocument()
        {
            var document = Substitute.For<ICaptureOneDocument>();
            var variant = Substitute.For<IVariant>();
            document.PrimarySelectedCollectionSelection!.PrimaryVariant.Returns(variant);
            variant.LocalAdjustmentsLayers.ActiveLayer.Returns((CoreLocalAdjustmentsLayer?)null);
            return (document, variant);
        }
    }
}
