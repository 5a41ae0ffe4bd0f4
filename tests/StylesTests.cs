/*
 * Tests the style menu, folder, tooltip and brush view models and the style helpers against
 * NSubstitute fakes. Most tests build a view model, run its commands or set its properties, then
 * check recorded callbacks, received calls or resulting state. The brush tests share BrushFixture,
 * whose fields can be changed before or after Create, because Create reads the variant check and
 * the shortcut list through lambdas. Every test builds its own fakes, so no state carries over
 * between tests.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Input;
using GARTARO.C1.ImageCoreWrapper.LocalAdjustments;
using GARTARO.C1.Components.Styles;
using GARTARO.C1.Core;
using GARTARO.C1.Core.LocalAdjustments;
using GARTARO.C1.Core.Messaging.ModelMessages;
using GARTARO.C1.Core.ModelEntities;
using GARTARO.C1.Core.StylesSupport;
using GARTARO.C1.Core.UndoSupport;
using GARTARO.C1.Framework.Collections;
using GARTARO.C1.Localization;
using GARTARO.C1.ModelEntities;
using GARTARO.C1.ViewModels.Commands;
using GARTARO.C1.ViewModels.CursorTools;
using GARTARO.C1.ViewModels.Menu;
using GARTARO.C1.ViewModels.Styles;
using GARTARO.C1.ViewModels.Styles.BrushStyles;
using GARTARO.C1.ViewModels.Styles.Preview;
using GARTARO.C1.ViewModels.Tools.InspectorTool.Configuration;
using GARTARO.ModelCoreWrapper;
using NSubstitute;
using Xunit;

namespace GARTARO.C1.ViewModels.Tests
{
    public class StylesTests
    {
        /// <summary>
        /// Builds a style fake whose UUID is the name plus "-uuid", so two calls with the same name
        /// give different substitutes with equal UUIDs. IsStyle is always true, and argKeys becomes
        /// the GetSetKeys result, which later tests fill with setting names and sometimes "UUID".
        /// </summary>
        internal static IStyle Style(string argName, StyleOrigins argOrigin = StyleOrigins.CreatedInP1C1, string argSource = "", params string[] argKeys)
        {
            var style = Substitute.For<IStyle>();
            style.UUID.Returns(argName + "-uuid");
            style.StyleName.Returns(argName);
            style.DisplayName.Returns(argName);
            style.Origin.Returns(argOrigin);
            style.StyleSource.Returns(argSource);
            style.IsStyle.Returns(true);
            style.GetSetKeys().Returns(argKeys);
            return style;
        }

        [Fact]
        public void StyleMenuItem_FocusCallbacksRunOnlyWithPreview()
        {
            var style = Style("Film", StyleOrigins.InBuild);
            var calls = new List<string>();
            // Records both the style name and the action, so the expected entry "got Film Apply"
            // proves that both arguments reach the callback.
            Action<IStyle, StyleSetter.SetAction> gotFocus = (s, a) => calls.Add("got " + s.StyleName + " " + a);
            // The two items differ only in the fifth boolean argument. The test expects only the
            // item built with true to forward focus events. The null! commands are never run here.
            var withPreview = new StyleMenuItemViewModel(style, EmptyStyleToolTip.Instance, StyleSetter.SetAction.Apply, true, true, null!, null!, null!, gotFocus, () => calls.Add("lost"));
            var withoutPreview = new StyleMenuItemViewModel(style, EmptyStyleToolTip.Instance, StyleSetter.SetAction.Apply, true, false, null!, null!, null!, gotFocus, () => calls.Add("lost"));

            withPreview.GotFocus.Execute(null);
            withPreview.LostFocus.Execute(null);
            withoutPreview.GotFocus.Execute(null);
            withoutPreview.LostFocus.Execute(null);

            // Exactly one "got" and one "lost" entry, in that order, means the item built with
            // false raised nothing.
            Assert.Equal(new[] { "got Film Apply", "lost" }, calls);
            // An InBuild origin is expected to make IsBuiltIn true.
            Assert.True(withPreview.IsBuiltIn);
            Assert.Equal("Film", withPreview.DisplayName);
        }

        [Fact]
        public void StyleAppliedMenuItem_CommentsStateAndOffersRemoveEntry()
        {
            var style = Style("Film");
            style.IsModified.Returns(true);
            var clicked = Substitute.For<ICommand>();
            IStyle? previewed = null;
            // The style is marked modified, and the state has one active and one inactive key. The
            // item is expected to report both the adjusted and overwritten labels and
            // PartiallyOverwritten.
            var state = new StyleStateInfo(true, false, new[] { "Exposure" }, new[] { "Contrast" });

            var item = new StyleAppliedMenuItemViewModel(style, state, EmptyStyleToolTip.Instance, StyleSetter.SetAction.Apply, true, true, clicked, (s, a) => previewed = s, () => { });
            // RemoveItem must hold exactly one entry. Focusing it should call the parent's preview
            // callback with the same style, which is what previewed captures.
            var remove = Assert.Single(item.RemoveItem);
            remove.GotFocus.Execute(null);

            Assert.Equal(" " + I18N.STYLE_ADJUSTED + " " + I18N.STYLE_OVERWRITTEN, item.Comment);
            Assert.True(item.PartiallyOverwritten);
            // The parent item itself has Preview false and Click null, even though preview true
            // and a click command were passed in. The command is expected to end up on the remove
            // entry instead, as the Assert.Same below shows.
            Assert.False(item.Preview);
            Assert.Null(item.Click);
            Assert.Equal(I18N.STYLE_REMOVE, remove.DisplayName);
            Assert.Equal(StyleSetter.SetAction.Remove, remove.Action);
            Assert.Same(clicked, remove.Click);
            Assert.Same(style, previewed);
        }

        [Fact]
        public void StyleCommentFormatter_ListsLabelsInOrder()
        {
            // Each non-empty comment starts with a space, and its labels are joined by single
            // spaces. The default state with a false flag yields only the contained-in-variant
            // label.
            Assert.Equal(" " + I18N.STYLE_CONTAINED_IN_VARIANT, StyleCommentFormatter.GenerateComment(StyleStateInfo.Default(), false));
            // The adjusted label comes before the overwritten label.
            Assert.Equal(" " + I18N.STYLE_ADJUSTED + " " + I18N.STYLE_OVERWRITTEN,
                StyleCommentFormatter.GenerateComment(new StyleStateInfo(true, true, new string[0], new string[0]), true));
            // When no label applies, the result is the empty string with no leading space.
            Assert.Equal(string.Empty, StyleCommentFormatter.GenerateComment(new StyleStateInfo(true, false, new string[0], new string[0]), false));
        }

        [Fact]
        public void StyleFolders_BuiltInFromFirstChildAndDeleteOnlyForUserFolders()
        {
            var deleteFolder = Substitute.For<ICommand>();
            // The user folder gets a delete command, and its first child is a checkable item
            // rather than a built-in style.
            var userFolder = new StyleFolderViewModel("Mine", new IStyleMenuItem[] { new StyleCheckableItemViewModel("A", false, () => { }) }, deleteFolder);
            // IsBuiltIn follows the first child: this folder's first child has InBuild origin, so
            // the folder counts as built-in.
            var builtIn = new StyleFolderViewModel("Built-in", new[] { new StyleMenuItemViewModel(Style("B", StyleOrigins.InBuild), EmptyStyleToolTip.Instance, StyleSetter.SetAction.Apply, true, false, null!, null!, null!, null!, null!) });

            var userTree = new StyleTreeFolderViewModel(userFolder);
            var builtInTree = new StyleTreeFolderViewModel(builtIn);
            var child = Substitute.For<IStyleTreeMenuItem>();
            // The fake child is added so the test can check that Dispose is forwarded to the
            // children.
            userTree.Children.Add(child);
            ((CommandMenuItemViewModel)Assert.Single(userTree.ContextMenuItems)).Command.Execute(null);
            // A left mouse press is expected to expand the folder, which the Expanded assertion
            // checks.
            userTree.PreviewMouseLeftButtonDownCommand.Execute(null);
            userTree.Dispose();

            Assert.False(userFolder.IsBuiltIn);
            Assert.True(builtIn.IsBuiltIn);
            // A folder with no children has no first child to inspect, so it is not built-in.
            Assert.False(new StyleFolderViewModel("Empty", new IStyleMenuItem[0]).IsBuiltIn);
            // The delete command is expected to receive the folder view model itself as its
            // parameter.
            deleteFolder.Received(1).Execute(userFolder);
            // A built-in folder exposes null rather than an empty context menu.
            Assert.Null(builtInTree.ContextMenuItems);
            Assert.True(userTree.Expanded);
            // Disposing the tree folder disposes each child once.
            child.Received(1).Dispose();
        }

        [Fact]
        public void StyleCheckableItem_ClickRunsAction()
        {
            int clicks = 0;
            // IsChecked comes from the constructor argument. Running the command only calls the
            // action, so IsChecked stays true afterwards.
            var item = new StyleCheckableItemViewModel("Show all", true, () => clicks++);

            item.Command.Execute(null);

            Assert.Equal(1, clicks);
            Assert.True(item.IsChecked);
            Assert.False(item.HasChildren);
        }

        [Fact]
        public void StyleToolTip_ListsSettingsAndState()
        {
            // The keys include "UUID" and a second "Exposure". The expected settings list has four
            // names, so the UUID key is dropped and the duplicate appears only once. The source
            // path contains a doubled ampersand.
            var style = Style("Film", StyleOrigins.InBuild, @"Styles\B&&W", "UUID", "Exposure", "Contrast", "Saturation", "Clarity", "Exposure");
            style.IsModified.Returns(true);
            var localizer = Substitute.For<ILocalizer>();
            // The localizer lowercases each key, so the expected tooltip text can be written out
            // by hand.
            localizer.GetValueName(Arg.Any<string>()).Returns(c => c.Arg<string>().ToLower());
            var translator = Substitute.For<IPresetPathTranslator>();
            // The translator returns "B&&W", but the tooltip shows "B&W", so the doubled ampersand
            // is collapsed to one.
            translator.TranslatePresetPath(@"Styles\B&&W").Returns("B&&W");
            var factory = new StyleTooltipFactory(localizer, translator);
            var state = new StyleStateInfo(false, true, new[] { "Exposure" }, new[] { "Contrast" });

            var tooltip = factory.CreateTooltip(style, state);
            var nl = Environment.NewLine;

            // A line break follows the third name and keeps its trailing separator: "exposure,
            // contrast, saturation, " then a newline, then "clarity".
            Assert.Equal(I18N.STYLES_TOOLTIP_SETTINGS + nl + "exposure, contrast, saturation, " + nl + "clarity", tooltip.ContainedSettingsWithoutApplyToMultipleTip);
            // ContainedSettings is expected to be the same text followed by a blank line and the
            // shift hint.
            Assert.EndsWith(nl + nl + I18N.SHIFT_APPLIES_TO_MULTIPLE, tooltip.ContainedSettings);
            // The state labels are listed in this order: fully overridden, adjusted, contained in
            // variant. Each is separated by a comma and a space, and the active and inactive lists
            // follow, each under its own header.
            Assert.Equal(I18N.STYLE_TYPE + " B&W" + nl
                         + I18N.STYLE_STATE + " " + I18N.STYLE_FULLY_OVERRIDDEN + ", " + I18N.STYLE_ADJUSTED + ", " + I18N.STYLE_CONTAINED_IN_VARIANT + nl
                         + I18N.STYLES_TOOLTIP_ACTIVE + nl + "exposure" + nl
                         + I18N.STYLES_TOOLTIP_INACTIVE + nl + "contrast", tooltip.ActiveAndOverwrittenSettings);
            // A custom tooltip places the given text unchanged into ActiveAndOverwrittenSettings.
            Assert.Equal("custom", factory.CreateCustomTooltip("custom").ActiveAndOverwrittenSettings);
        }

        [Fact]
        public void StyleByUuidComparer_MatchesByUuidAndNeverNull()
        {
            var a = Style("A");
            var sameUuid = Style("A");

            // Two distinct substitutes count as equal because only the UUID is compared.
            Assert.True(StyleByUuidComparer.Instance.Equals(a, sameUuid));
            Assert.False(StyleByUuidComparer.Instance.Equals(a, Style("B")));
            // Null is never equal to anything, not even to another null.
            Assert.False(StyleByUuidComparer.Instance.Equals(a, null!));
            Assert.False(StyleByUuidComparer.Instance.Equals(null!, null!));
            // Because equality is by UUID, Distinct collapses the two same-named styles into one.
            Assert.Single(new[] { a, sameUuid }.Distinct(StyleByUuidComparer.Instance));
        }

        [Fact]
        public void GetStylesByOrigin_KeepsOriginsThatTheListShows()
        {
            var shown = Style("Shown", StyleOrigins.InBuild);
            var hidden = Style("Hidden", StyleOrigins.InBuild);
            var user = Style("User");
            var manager = Substitute.For<IStyleManager>();
            manager.Styles.Returns(new[] { shown, hidden, user });
            var list = Substitute.For<IObservableStyleList>();
            // Only the hidden style is reported as filtered out by the list.
            list.StyleFilteredOut(hidden).Returns(true);

            // The result keeps only the InBuild style that the list shows. The user style is
            // excluded because its origin differs.
            Assert.Equal(new[] { shown }, StyleBrushHelper.GetStylesByOrigin(manager, list, StyleOrigins.InBuild));
            // A BasicObservableStyleList is expected to filter nothing, so both InBuild styles are
            // returned.
            Assert.Equal(2, StyleBrushHelper.GetStylesByOrigin(manager, new BasicObservableStyleList(), StyleOrigins.InBuild).Count());
            // A null manager yields an empty sequence rather than an exception.
            Assert.Empty(StyleBrushHelper.GetStylesByOrigin(null, list, StyleOrigins.InBuild));
        }

        [Fact]
        public void FindPresetInfoMatchingPropertySetKeys_FindsToolOfTheKeys()
        {
            var whiteBalance = Substitute.For<IPropertySet>();
            // A key set that includes WhiteBalance is expected to match the white balance preset.
            // Exposure alone matches no preset, so the result is null.
            whiteBalance.GetSetKeys().Returns(new[] { "Exposure", "WhiteBalance" });
            var other = Substitute.For<IPropertySet>();
            other.GetSetKeys().Returns(new[] { "Exposure" });

            Assert.Same(ToolConfig.Presets.WhiteBalance, whiteBalance.FindPresetInfoMatchingPropertySetKeys());
            Assert.Null(other.FindPresetInfoMatchingPropertySetKeys());
        }

        [Fact]
        public void StylePreviewSnapshot_PutsSettingsAndLayersBack()
        {
            var style = Style("Film", argKeys: new[] { "Exposure" });
            var variant = Substitute.For<ICoreVariant>();
            // NSubstitute returns the same automatic substitute for Settings on every read, so
            // settings refers to the object that the snapshot code will use.
            var settings = variant.Settings;
            var handle = new McVariantManagedHandle();
            // The snapshot is expected to take this deep copy when it is created and write it back
            // later.
            settings.GetMcVariantDeepCopy().Returns(handle);
            var layers = Substitute.For<ILocalAdjustmentsLayerCollection>();
            var clone = Substitute.For<ILocalAdjustmentsLayerCollection>();
            settings.LocalAdjustmentsLayers.Returns(layers);
            layers.FastClone(Arg.Any<NoUndoManager>(), Arg.Any<string>()).Returns(clone);

            // Creating the snapshot swaps the clone in, so preview edits touch the clone rather
            // than the original layers.
            var snapshot = StylePreviewSnapshot.CreateSnapshot(style, variant);
            Assert.Same(clone, variant.LocalAdjustmentsLayers);
            snapshot.ApplySnapshot();

            // Applying the snapshot must disable undo first, then restore the copy limited to the
            // style's keys with both flags false, and only then re-enable undo. The order is part
            // of the assertion.
            Received.InOrder(() =>
            {
                settings.DisableUndo();
                settings.SetMcRepresentation(handle, Arg.Is<IEnumerable<string>>(k => k.Single() == "Exposure"), Arg.Is(false), Arg.Is(false));
                settings.EnableUndo();
            });
            // After the snapshot is applied, the original layer collection is back in place.
            Assert.Same(layers, variant.LocalAdjustmentsLayers);
        }

        [Fact]
        public void RemoveStylesNotInEffect_DropsStylesWhoseSettingsNewerStylesSet()
        {
            // Old sets only UUID and Exposure, and Newest also sets Exposure. Old is expected to
            // be removed, so the UUID key alone does not keep a style in effect.
            var old = Style("Old", argKeys: new[] { "UUID", "Exposure" });
            // Partly still supplies Contrast, which no newer style sets, so it stays.
            var partly = Style("Partly", argKeys: new[] { "Exposure", "Contrast" });
            var newest = Style("Newest", argKeys: new[] { "Exposure" });
            var variant = Substitute.For<IVariant>();
            variant.AppliedStyles.Returns(new List<IStyle> { old, partly, newest });

            StyleSetter.RemoveStylesNotInEffect(variant);

            // AppliedStyles returns the same List instance on every read, so this assertion sees
            // the edits made in place.
            Assert.Equal(new[] { partly, newest }, variant.AppliedStyles);
        }

        /// <summary>
        /// Shared setup for the brush tests. Its fields are public so each test can adjust the
        /// fakes before or after Create.
        /// </summary>
        private sealed class BrushFixture
        {
            public readonly IStyle Style = StylesTests.Style("Dodge", StyleOrigins.CreatedInP1C1, "", "Exposure");
            public readonly IBriviVelDocument Document = Substitute.For<IBriviVelDocument>();
            public readonly IStyleManager Manager = Substitute.For<IStyleManager>();
            public readonly ICursorToolManager CursorTools = Substitute.For<ICursorToolManager>();
            public readonly ICommand Click = Substitute.For<ICommand>();
            public readonly ICommand Delete = Substitute.For<ICommand>();
            public readonly IVariant Variant = Substitute.For<IVariant>();
            public readonly ObservableCollectionList<AdvancedCommandShortcut> Shortcuts = new();
            /// <summary>
            /// Create reads this flag through a lambda at each use, so changing it after Create
            /// still takes effect.
            /// </summary>
            public bool ValidVariant = true;

            public BrushStyleTreeStyleViewModel Create()
            {
                // Starts with no active brushable style, so the later null checks reflect only
                // what the view model did.
                Manager.ActiveBrushableStyle = null;
                // The document's selection is an automatic substitute, so only its PrimaryVariant
                // needs to be configured.
                Document.PrimarySelectedCollectionSelection!.PrimaryVariant.Returns(Variant);
                var item = new BrushStyleMenuItemViewModel(Style, EmptyStyleToolTip.Instance, StyleSetter.SetAction.Apply, true, Click, Delete, null!);
                // Shortcuts are passed through a lambda, so removing one later is seen when the
                // context menu is refreshed.
                return new BrushStyleTreeStyleViewModel(item, Document, Manager, CursorTools, () => ValidVariant, false, true, () => Shortcuts, true);
            }
        }

        [Fact]
        public void BrushStyle_ToggleAppliesAndClearsTheBrush()
        {
            var f = new BrushFixture();
            var brush = f.Create();

            // Checking the style is expected to select the brush cursor tool, apply the style,
            // target the existing layer, mark the brush as actively selected and run Click with
            // the menu item.
            brush.StyleChecked = true;

            Assert.Equal(CursorTool.LocalAdjustmentsBrush, f.CursorTools.Selected);
            f.Manager.Received(1).ApplyBrushStyle(f.Style);
            Assert.Equal(BrushStyleApplicationTarget.ExistingLayerIfItExists, f.Manager.BrushableStyleApplicationTarget);
            Assert.True(f.Manager.IsStyleBrushActivelySelected);
            f.Click.Received(1).Execute(brush.BrushStyleMenuItemViewModel);
            Assert.True(brush.StyleChecked);

            // Unchecking the style clears the manager's active brushable style.
            brush.StyleChecked = false;
            Assert.Null(f.Manager.ActiveBrushableStyle);
            Assert.False(brush.StyleChecked);

            // With the variant check returning false, checking the style leaves
            // ActiveBrushableStyle null.
            f.ValidVariant = false;
            brush.StyleChecked = true;
            Assert.Null(f.Manager.ActiveBrushableStyle);
        }

        [Fact]
        public void BrushStyle_FollowsLayerAndCursorToolMessages()
        {
            var f = new BrushFixture();
            // The brush tool is already active before Create, so only the layer decides whether
            // the style is checked.
            f.CursorTools.Selected = CursorTool.LocalAdjustmentsBrush;
            var brush = f.Create();
            var layers = Substitute.For<ILocalAdjustmentsLayerCollection>();
            // The active layer names this style's UUID, so the brush matches once it re-reads the
            // layer.
            var layer = new CoreLocalAdjustmentsLayer("Layer", CoreCloneMethod.Adjustment) { BrushStyleUUID = f.Style.UUID };
            layers.ActiveLayer.Returns(layer);
            f.Variant.LocalAdjustmentsLayers.Returns(layers);
            var changes = new List<string?>();
            brush.PropertyChanged += (s, e) => changes.Add(e.PropertyName);

            // A change to any other property leaves the brush unchecked. Only a SelectedLayerIndex
            // change makes it re-read the layer.
            brush.Handle(new PrimaryVariantPropertyChangedMessage(f.Variant, "Other"));
            Assert.False(brush.StyleChecked);
            brush.Handle(new PrimaryVariantPropertyChangedMessage(f.Variant, nameof(IBriviVelDocument.SelectedLayerIndex)));
            Assert.True(brush.StyleChecked);
            brush.Handle(new ActiveCursorToolChangedMessage(CursorTool.LocalAdjustmentsBrush));
            // A primary variant change with no variant unchecks the brush.
            brush.Handle(new PrimaryVariantChangedMessage(null, null));
            Assert.False(brush.StyleChecked);

            // Exactly two StyleChecked notifications are expected, one on checking and one on
            // unchecking. The cursor tool message adds none.
            Assert.Equal(new[] { nameof(brush.StyleChecked), nameof(brush.StyleChecked) }, changes);
            f.Document.MessageBus.Received(1).SubscribeAll(brush);
        }

        [Fact]
        public void BrushStyle_ContextMenuAndShortcut()
        {
            var f = new BrushFixture();
            // A SelectStyleBrush shortcut bound to this style's UUID with Control, Alt and D1.
            f.Shortcuts.Add(new AdvancedCommandShortcut(new CommandGroup(), "text", "name", AdvancedCommandGroup.SelectStyleBrush, f.Style.UUID) { PrimaryShortcutKeys = Keys.Control | Keys.Alt | Keys.D1 });
            var brush = f.Create();
            var items = brush.ContextMenuItems;

            // The keys are formatted as "Ctrl+Alt+1".
            Assert.Equal("Ctrl+Alt+1", brush.AssignedShortcut);
            // Expected menu layout: index 0 is apply to a new layer with a tooltip, index 1 is a
            // separator, index 2 is delete and index 4 is the shortcut entry.
            Assert.IsType<CommandTooltipMenuItemViewModel>(items[0]);
            Assert.IsType<SeparatorMenuItemViewModel>(items[1]);
            Assert.Equal(Localize.STYLE_BRUSHES_DELETE_MENUITEM, ((CommandMenuItemViewModel)items[2]).DisplayName);
            Assert.Equal(Localize.STYLES_AND_PRESETS_EDIT_SHORTCUT_MENU_ITEM, ((CommandMenuItemViewModel)items[4]).DisplayName);

            ((CommandMenuItemViewModel)items[0]).Command.Execute(null);
            ((CommandMenuItemViewModel)items[2]).Command.Execute(null);
            // The apply entry switches the target to NewLayer, and the delete entry runs Delete
            // with the menu item.
            f.Manager.Received(1).BrushableStyleApplicationTarget = BrushStyleApplicationTarget.NewLayer;
            f.Delete.Received(1).Execute(brush.BrushStyleMenuItemViewModel);

            // After the shortcut is removed, refreshing empties AssignedShortcut. The list
            // captured earlier shows the assign label at index 4.
            f.Shortcuts.RemoveAt(0);
            brush.UpdateContextMenuCommand.Execute(null);
            Assert.Equal(string.Empty, brush.AssignedShortcut);
            Assert.Equal(Localize.STYLES_AND_PRESETS_ASSIGN_SHORTCUT_MENU_ITEM, ((CommandMenuItemViewModel)items[4]).DisplayName);
        }

        [Fact]
        public void BrushStyle_ApplyToNewLayerDisabledWhenNotPossible()
        {
            var f = new BrushFixture();
            var layers = Substitute.For<ILocalAdjustmentsLayerCollection>();
            // With 14 layers the apply-to-new-layer entry is enabled. At 15 it is disabled with
            // the max-layers tooltip, and back at 14 it is enabled again with a null tooltip.
            layers.Count.Returns(14);
            f.Variant.LocalAdjustmentsLayers.Returns(layers);
            var brush = f.Create();
            var applyToNewLayer = (CommandTooltipMenuItemViewModel)brush.ContextMenuItems[0];

            brush.UpdateContextMenuCommand.Execute(null);
            Assert.True(applyToNewLayer.IsEnabled);

            layers.Count.Returns(15);
            brush.UpdateContextMenuCommand.Execute(null);
            Assert.False(applyToNewLayer.IsEnabled);
            Assert.Equal(I18N.MAX_LAYERS_REACHED, applyToNewLayer.ToolTip);

            layers.Count.Returns(14);
            brush.UpdateContextMenuCommand.Execute(null);
            Assert.True(applyToNewLayer.IsEnabled);
            Assert.Null(applyToNewLayer.ToolTip);

            var emptyStyle = new BrushFixture();
            // A style whose only key is "UUID" gets the tooltip saying its settings can't be
            // applied to a layer.
            emptyStyle.Style.GetSetKeys().Returns(new[] { "UUID" });
            var emptyBrush = emptyStyle.Create();
            emptyBrush.UpdateContextMenuCommand.Execute(null);
            Assert.Equal(I18N.SETTINGS_FROM_STYLE_CANT_BE_APPLIED_TO_LAYER_STYLE, ((CommandTooltipMenuItemViewModel)emptyBrush.ContextMenuItems[0]).ToolTip);
        }
    }
}
