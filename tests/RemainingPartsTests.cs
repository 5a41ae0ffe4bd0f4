/*
 * Covers the smaller view models: job management commands, camera configuration with its protected
 * password, focus data cloning, and the color selector that keeps RGB and HSV values in step and
 * offers a filtered list of output color profiles. Each test builds the object directly and checks
 * recorded delegate calls, raised property names or the values read back.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GARTARO.C1.Common.ColorProfiles;
using GARTARO.C1.Common.OpenCore;
using GARTARO.C1.ViewModels.Capture;
using GARTARO.C1.ViewModels.Capture.FocusMeter;
using GARTARO.C1.ViewModels.ColorSelector;
using GARTARO.C1.ViewModels.Menu;
using GARTARO.C1.ViewModels.Slipstream;
using NSubstitute;
using Xunit;

namespace GARTARO.C1.ViewModels.Tests
{
    public class RemainingPartsTests
    {
        [Fact]
        public void JobManagement_CommandsRunTheirActions()
        {
            var calls = new List<string>();
            // Each constructor delegate is bound to one command, so executing the commands in turn
            // must record them in the same order.
            var main = new JobManagementMainViewModel(() => calls.Add("close"), () => calls.Add("continue"), () => calls.Add("new"));

            main.CloseSlipstreamCommand.Execute(null);
            main.ContinuePreviousCommand.Execute(null);
            main.StartNewJobCommand.Execute(null);

            Assert.Equal(new[] { "close", "continue", "new" }, calls);
            Assert.True(main.StartNewJobCommand.CanExecute(null));
        }

        [Fact]
        public void CameraConfiguration_NotifiesChanges()
        {
            var camera = new CameraConfiguration();
            var changed = new List<string?>();
            camera.PropertyChanged += (s, e) => changed.Add(e.PropertyName);

            camera.Name = "Studio";
            camera.Address = "camera.local";
            // Each setter raises one notification named after its property, in the order set.
            camera.Port = 15740;

            Assert.Equal(new[] { "Name", "Address", "Port" }, changed);
        }

        [Fact]
        public void CameraConfiguration_StoresPasswordProtectedAndReadsItBack()
        {
            var camera = new CameraConfiguration();

            // The stored bytes must differ from the plain ASCII bytes, yet the plain text must
            // come back unchanged.
            camera.StorePassword("secret");

            Assert.NotEqual(System.Text.Encoding.ASCII.GetBytes("secret"), camera.Password);
            Assert.Equal("secret", camera.GetPlainTextPassword());
        }

        [Fact]
        public void CameraConfiguration_NoOrEmptyStoredPasswordGivesNull()
        {
            var camera = new CameraConfiguration();
            Assert.Null(camera.GetPlainTextPassword());

            // Both a missing and an empty byte array read back as null.
            camera.Password = new byte[0];
            Assert.Null(camera.GetPlainTextPassword());
        }

        [Fact]
        public void FocusData_CloneIsIndependentCopy()
        {
            var data = new FocusData { Focus = 0.5, Peak = 0.9, FineTuningFraction = 0.1 };

            var copy = (FocusData)data.Clone();
            // Changing the original after cloning must leave the copy's values untouched.
            data.Focus = 0.7;

            Assert.NotSame(data, copy);
            Assert.Equal((0.5, 0.9, 0.1), (copy.Focus, copy.Peak, copy.FineTuningFraction));
        }

        /// <summary>
        /// The third argument is true for the first two profiles; the custom one, with false,
        /// appears only when all profiles are shown.
        /// </summary>
        private static readonly OutputColorProfile s_adobe = new("adobe.icc", "Adobe RGB (1998)", true);
        private static readonly OutputColorProfile s_srgb = new("srgb.icc", "sRGB", true);
        private static readonly OutputColorProfile s_custom = new("custom.icc", "Custom", false);

        /// <summary>
        /// Every selector starts from pure red, lists all three profiles and receives the first two
        /// profile paths as further arguments; a null converter leaves the selector's own
        /// conversion in use.
        /// </summary>
        private static ColorSelectorViewModel CreateSelector(string argSelectedPath, bool argShowAll, Action? argOnOk = null,
            MultiColor.IHsvColorConverter? argConverter = null) =>
            new(MultiColor.FromRGB(1f, 0f, 0f, null), new[] { s_adobe, s_srgb, s_custom }, argSelectedPath, argShowAll,
                "adobe.icc", "srgb.icc", argOnOk ?? (() => { }), argConverter);

        private static void AssertColor((float, float, float) argExpected, (float, float, float) argActual)
        {
            // Compares each channel to four decimal places, since the conversions work in floats.
            Assert.Equal(argExpected.Item1, argActual.Item1, 4);
            Assert.Equal(argExpected.Item2, argActual.Item2, 4);
            Assert.Equal(argExpected.Item3, argActual.Item3, 4);
        }

        [Fact]
        public void ColorSelector_KeepsRgbAndHsvInStep()
        {
            var selector = CreateSelector("srgb.icc", false);
            // Red (1, 0, 0) is hue 0 at full saturation and value.
            AssertColor((0f, 1f, 1f), (selector.H, selector.S, selector.V));

            // A hue of one third turns it green; halving saturation at value 1 gives (0.5, 1,
            // 0.5), and raising blue to 1 gives (0.5, 1, 1), which is hue 0.5, saturation 0.5,
            // value 1.
            selector.H = 1f / 3f;
            AssertColor((0f, 1f, 0f), (selector.R, selector.G, selector.B));

            selector.S = 0.5f;
            AssertColor((0.5f, 1f, 0.5f), (selector.R, selector.G, selector.B));

            selector.B = 1f;
            AssertColor((0.5f, 0.5f, 1f), (selector.H, selector.S, selector.V));
        }

        [Fact]
        public void ColorSelector_UsesTheConverterItIsGiven()
        {
            var converter = Substitute.For<MultiColor.IHsvColorConverter>();
            // The fake writes fixed outputs into the out parameters at argument positions 3 to 5
            // whenever HSV is converted to RGB.
            converter.When(c => c.HSVtoRGB(Arg.Any<float>(), Arg.Any<float>(), Arg.Any<float>(), out Arg.Any<float>(), out Arg.Any<float>(), out Arg.Any<float>()))
                .Do(c => { c[3] = 0.1f; c[4] = 0.2f; c[5] = 0.3f; });
            var selector = CreateSelector("srgb.icc", false, argConverter: converter);

            selector.V = 0.9f;

            // The initial red is converted to HSV through the given converter once, and changing V
            // takes the RGB values straight from the fake.
            converter.Received(1).RGBtoHSV(1f, 0f, 0f, out Arg.Any<float>(), out Arg.Any<float>(), out Arg.Any<float>());
            Assert.Equal((0.1f, 0.2f, 0.3f), (selector.R, selector.G, selector.B));
        }

        [Fact]
        public void ColorSelector_HidingProfilesReplacesHiddenSelectionWithAdobe98()
        {
            // With all profiles shown the custom profile can be selected; hiding them drops it
            // from the list and switches the selection to the first profile.
            var selector = CreateSelector("custom.icc", true);
            Assert.Same(s_custom, selector.SelectedProfile);

            selector.ShowAllProfiles = false;

            Assert.Same(s_adobe, selector.SelectedProfile);
            Assert.Equal(new[] { s_adobe, s_srgb }, selector.Profiles);
        }

        [Fact]
        public void ColorSelector_ProfileMenuSelectsProfileAndTogglesAllProfiles()
        {
            int ok = 0;
            // An unknown path falls back to the first profile.
            var selector = CreateSelector("unknown.icc", false, () => ok++);
            Assert.Same(s_adobe, selector.SelectedProfile);
            var items = selector.ProfileListItems.ToList();

            // The short list shows one checkable item per visible profile, then a separator, and
            // ends with a command that shows all profiles.
            Assert.Equal(new[] { true, false }, items.OfType<CheckableMenuItemViewModel>().Select(i => i.IsChecked));
            items.OfType<CheckableMenuItemViewModel>().Last().Command.Execute(null);
            Assert.Same(s_srgb, selector.SelectedProfile);

            Assert.IsType<SeparatorMenuItemViewModel>(items[2]);
            ((CommandMenuItemViewModel)items.Last()).Command.Execute(null);
            Assert.True(selector.ShowAllProfiles);
            Assert.Equal(3, selector.ProfileListItems.OfType<CheckableMenuItemViewModel>().Count());

            // Closing the dialog runs the OK delegate once.
            selector.CloseDialog.Execute(null);
            Assert.Equal(1, ok);
        }
    }
}
