/*
 * Tests how the inspector's presets menu is assembled from generators and what each generator
 * emits. The menu builder concatenates generator output in order. Each generator takes delegates
 * both for its data and for the actions its items trigger, so tests record those actions in a list
 * of strings and compare them after clicking items. Styles come from a shared helper in the style
 * tests; presets are a small local subclass that carries a name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GARTARO.C1.ImageCoreWrapper.LocalAdjustments;
using GARTARO.C1.Core;
using GARTARO.C1.Core.LocalAdjustments;
using GARTARO.C1.Core.Presets;
using GARTARO.C1.Localization;
using GARTARO.C1.ViewModels.Menu;
using GARTARO.C1.ViewModels.Styles;
using GARTARO.C1.ViewModels.Tools.InspectorTool;
using GARTARO.C1.ViewModels.Tools.InspectorTool.PresetsMenu;
using GARTARO.C1.ViewModels.Tools.InspectorTool.PresetsMenu.Items;
using GARTARO.C1.ViewModels.Tools.Lcc;
using NSubstitute;
using Xunit;

namespace GARTARO.C1.ViewModels.Tests
{
    public class PresetsMenuTests
    {
        /// <summary>
        /// Minimal preset carrying only a name, so menus and callbacks can be checked by name.
        /// </summary>
        private sealed class Preset : PresetBase
        {
            public Preset(string argName) => Name = argName;
            public string Name { get; }
        }

        /// <summary>
        /// Both helpers cast to the concrete item type they need and throw if the menu produced
        /// another kind.
        /// </summary>
        private static string Name(IMenuItemViewModel argItem) => ((NamedMenuItemViewModel)argItem).DisplayName;

        private static void Click(IMenuItemViewModel argItem) => ((CommandMenuItemViewModel)argItem).Command.Execute(null);

        [Fact]
        public void MenuBuilder_EmitsGeneratorsInOrderWithHeadlines()
        {
            var builder = new MenuBuilder();
            // A headline places a title item above its generator's items; a headline over an empty
            // generator emits nothing, not even its title.
            builder.Add(new HeadlineMenuGenerator("Applied", new SimpleMenuGenerator(new NamedMenuItemViewModel("A", true))));
            builder.Add(new HeadlineMenuGenerator("Empty", new SimpleMenuGenerator(new IMenuItemViewModel[0])));
            // The third generator is added after the menu is built and still appears, so the menu
            // reads the builder when items are generated rather than at construction.
            var menu = new PresetsMenuViewModel(builder);
            builder.Add(new SimpleMenuGenerator(new NamedMenuItemViewModel("B", true)));

            var items = menu.GeneratePresetMenuItems().ToList();

            Assert.Equal(new[] { "Applied", "A", "B" }, items.Select(Name));
            // The headline item itself is disabled.
            Assert.False(((NamedMenuItemViewModel)items[0]).IsEnabled);
        }

        [Fact]
        public void AppliedPresetsMenu_NewestFirstWithStylesAppliedAfter()
        {
            IStyle a = StylesTests.Style("A"), b = StylesTests.Style("B"), c = StylesTests.Style("C");
            // Marking B as modified makes its comment include the adjusted text.
            b.IsModified.Returns(true);
            var above = new Dictionary<string, string>();
            var calls = new List<string>();
            var factory = new StyleTooltipFactory(Substitute.For<ILocalizer>(), Substitute.For<IPresetPathTranslator>());
            var generator = new AppliedPresetsMenuGenerator(
                () => new[] { a, b, c },
                s => calls.Add("remove " + s.DisplayName),
                s => calls.Add("preview " + s.DisplayName),
                () => calls.Add("revert"),
                (s, argAbove) =>
                {
                    // Records, for each style, the names of the styles passed as above it; any
                    // style with something above it reports Exposure as overwritten, which drives
                    // PartiallyOverwritten.
                    above[s.DisplayName] = string.Concat(argAbove.Select(x => x.DisplayName));
                    return new StyleStateInfo(true, false, new string[0], argAbove.Any() ? new[] { "Exposure" } : new string[0]);
                },
                factory);

            // Items come newest first, so with styles a, b, c the list is C, B, A, and each style
            // sees the ones listed before it as above: C sees none, B sees C, A sees C then B.
            var items = generator.Generate().Cast<AppliedPresetMenuItemViewModel>().ToList();
            var remove = items[1].RemoveItem;
            // Focusing the remove item previews the style, losing focus reverts, and executing it
            // removes the style, in that order.
            remove.GotFocus.Execute(null);
            remove.LostFocus.Execute(null);
            remove.Command.Execute(null);

            Assert.Equal(new[] { "C", "B", "A" }, items.Select(i => i.DisplayName));
            Assert.Equal("", above["C"]);
            Assert.Equal("C", above["B"]);
            Assert.Equal("CB", above["A"]);
            Assert.False(items[0].PartiallyOverwritten);
            Assert.True(items[2].PartiallyOverwritten);
            // B has something above it and is modified, so its comment is a space, the adjusted
            // text, a space and the overwritten text.
            Assert.Equal(" " + I18N.STYLE_ADJUSTED + " " + I18N.STYLE_OVERWRITTEN, items[1].Comment);
            Assert.Equal(new[] { "preview B", "revert", "remove B" }, calls);
        }

        [Fact]
        public void LibraryStylePresetsMenu_GroupsByOriginAndFolder()
        {
            // Covers each origin: cloud and user-created styles go under custom styles,
            // style-library and built-in ones under built-in styles, and preset-library ones under
            // built-in presets.
            var styles = new[]
            {
                StylesTests.Style("Cloud", StyleOrigins.OpenIDCloud),
                StylesTests.Style("Mine", StyleOrigins.CreatedInP1C1, @"Portraits\Warm"),
                StylesTests.Style("Heritage", StyleOrigins.InstalledToStyleLib),
                StylesTests.Style("Default", StyleOrigins.InBuild),
                StylesTests.Style("Lens", StyleOrigins.InstalledToPresetLib)
            };
            var menu = new LibraryStylePresetsMenu(() => styles, n => new NamedMenuItemViewModel(n.Style.DisplayName, true));

            var items = menu.Generate().Cast<SubMenuItemViewModel>().ToList();

            Assert.Equal(new[] { Localize.CUSTOM_STYLES, I18N.STYLE_BUILT_IN_STYLES, I18N.STYLE_BUILT_IN_PRESETS }, items.Select(i => i.DisplayName));
            // Within custom styles, folder submenus come first, and the folder path Portraits\Warm
            // nests as Portraits, then Warm, then the style.
            Assert.Equal(new[] { "Portraits", "Cloud" }, items[0].SubItems.Select(Name));
            var warm = Assert.IsType<SubMenuItemViewModel>(Assert.IsType<SubMenuItemViewModel>(items[0].SubItems[0]).SubItems.Single());
            Assert.Equal("Mine", Name(warm.SubItems.Single()));
            // The style-library entry appears under the label Cultural Heritage rather than its
            // own name, ahead of Default.
            Assert.Equal(new[] { "Cultural Heritage", "Default" }, items[1].SubItems.Select(Name));
            Assert.Equal("Lens", Name(items[2].SubItems.Single()));
        }

        [Fact]
        public void PresetsBasePresetsMenu_ListsAppliesSavesAndDeletes()
        {
            Preset inFolder = new("InFolder"), mine = new("Mine"), builtIn = new("BuiltIn");
            // The user root holds one folder with a preset plus one loose preset; the built-in
            // root holds a single preset.
            var userRoot = new PresetDirectory<Preset>("root", new[] { new PresetDirectory<Preset>("Folder", new PresetDirectory<Preset>[0], new[] { inFolder }) }, new[] { mine });
            var builtInRoot = new PresetDirectory<Preset>("root", new PresetDirectory<Preset>[0], new[] { builtIn });
            var calls = new List<string>();
            // The last delegate returns false here, which leaves the save item disabled.
            var menu = new PresetsBasePresetsMenu<Preset>(
                () => userRoot, () => builtInRoot,
                p => calls.Add("apply " + p.Name), () => calls.Add("save"), p => calls.Add("delete " + p.Name),
                (p, onClick) => new CommandMenuItemViewModel(p.Name, () => onClick(p)),
                () => false);

            // Items are user folders, user presets, built-in presets, then save and a delete
            // submenu; clicking the second and third applies Mine and BuiltIn, and the delete
            // submenu mirrors only the user tree, so Folder then InFolder deletes InFolder.
            var items = menu.Generate().ToList();
            Click(items[1]);
            Click(items[2]);
            var delete = (SubMenuItemViewModel)items[4];
            Click(((SubMenuItemViewModel)delete.SubItems[0]).SubItems[0]);

            Assert.Equal(new[] { "Folder", "Mine", "BuiltIn", Localize.CUSTOM_PRESETS_SAVE, Localize.CUSTOM_PRESETS_DELETE }, items.Select(Name));
            Assert.False(((NamedMenuItemViewModel)items[3]).IsEnabled);
            Assert.Equal(new[] { "Folder", "Mine" }, delete.SubItems.Select(Name));
            Assert.Equal(new[] { "apply Mine", "apply BuiltIn", "delete InFolder" }, calls);

            // With an empty user tree the delete submenu is left out entirely.
            var noUserPresets = new PresetsBasePresetsMenu<Preset>(
                () => new PresetDirectory<Preset>("root", new PresetDirectory<Preset>[0], new Preset[0]), () => builtInRoot,
                p => { }, () => { }, p => { }, (p, onClick) => new NamedMenuItemViewModel(p.Name, true), () => true);
            Assert.Equal(new[] { "BuiltIn", Localize.CUSTOM_PRESETS_SAVE }, noUserPresets.Generate().Select(Name));
        }

        [Fact]
        public void RecommendedLccPresets_BestFiveMatchesEnabledWhenCompatible()
        {
            var variant = Substitute.For<IVariant>();
            var image = Substitute.For<IImage>();
            variant.Image.Returns(image);
            // Scores feed GetLCCMatch and the top five are kept, so the score-0 and score-1
            // presets drop out; among equal scores the expected order puts p9 before p10 and b
            // before c.
            var scores = new[] { ("p10", 3), ("p9", 3), ("zero", 0), ("best", 9), ("b", 2), ("c", 2), ("d", 1), ("e", 1) };
            var presets = scores.Select(s => StylesTests.Style(s.Item1, argKeys: new[] { "Exposure" })).ToArray();
            for (int i = 0; i < presets.Length; i++)
            {
                presets[i].GetLCCMatch(variant).Returns(scores[i].Item2);
                // Only b reports itself incompatible with the image, so it is listed but disabled
                // with the filtered-out tooltip.
                presets[i].IsLCCCompatible(image).Returns(scores[i].Item1 != "b");
            }
            // Gives c, at index 5, a UUID key instead of Exposure.
            presets[5].GetSetKeys().Returns(new[] { "UUID" });
            var applied = new List<IStyle>();
            bool writable = true;
            var generator = new RecommendedLccPresetsMenuGenerator(() => variant, () => writable, () => presets, new StoredPresetMenuItemFactory(applied.Add));

            var items = generator.Generate().ToList();
            // Clicking the first item applies that preset through the factory.
            Click(items[0]);

            Assert.Equal(new[] { "best", "p9", "p10", "b", "c" }, items.Select(Name));
            Assert.Equal(new[] { true, true, true, false, true }, items.Select(i => ((NamedMenuItemViewModel)i).IsEnabled));
            Assert.Equal(I18N.LCC_PRESET_FILTERED_OUT_TOOLTIP, ((DisabledPresetMenuItemViewModel)items[3]).ToolTip);
            Assert.Same(presets[3], applied.Single());

            var layers = Substitute.For<ILocalAdjustmentsLayerCollection>();
            // With an active adjustment layer, c comes back as a disabled last item, while a null
            // layer collection restores the first result.
            layers.ActiveLayer.Returns(new CoreLocalAdjustmentsLayer("Layer", CoreCloneMethod.Adjustment));
            variant.LocalAdjustmentsLayers.Returns(layers);
            Assert.IsType<DisabledPresetMenuItemViewModel>(generator.Generate().Last());

            variant.LocalAdjustmentsLayers.Returns((ILocalAdjustmentsLayerCollection?)null);
            Assert.Equal(new[] { true, true, true, false, true }, generator.Generate().Select(i => ((NamedMenuItemViewModel)i).IsEnabled));

            writable = false;
            // When the variant is not writable, eight disabled items come back, one per preset,
            // instead of the top five.
            Assert.Equal(8, generator.Generate().OfType<DisabledPresetMenuItemViewModel>().Count());
        }
    }
}
