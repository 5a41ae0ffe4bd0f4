using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using GARTARO.C1.Common.ColorProfiles;
using GARTARO.C1.Common.OpenCore;
using GARTARO.C1.Framework.TestFrameworkServiceLocator;
using GARTARO.C1.Localization;
using GARTARO.C1.ViewModels.Menu;
using GARTARO.C1.ViewModels.MVVM.Commands;

namespace GARTARO.C1.ViewModels.ColorSelector {
    /// <summary>
    /// Represents the viewmodel of the color selector
    /// </summary>
    [TestFrameworkServiceLocatable(true, true)]
    public class ColorSelectorViewModel : ViewModelBase {
        /// <summary>
        /// Converts HSV colors to RGB and vice versa.
        /// </summary>
        private readonly MultiColor.IHsvColorConverter m_colorConverter;

        private OutputColorProfile m_selectedProfile;

        private readonly string m_adobe98ProfilePath;

        #region Colors in the selected profile

        /// <summary>
        /// These are in the selected profile's space, not Adobe RGB 98. Changing SelectedProfile
        /// keeps the same numbers and only reinterprets them in the new profile.
        /// </summary>
        private float m_r;
        private float m_g;
        private float m_b;

        #endregion

        #region Colors in Hsv 

        /// <summary>
        /// Kept in step with R, G and B: setting either side recomputes the other through the
        /// converter.
        /// </summary>
        private float m_h;
        private float m_s;
        private float m_v;

        #endregion

        private bool m_showAllProfiles;

        /// <summary>
        /// All available profiles.
        /// </summary>
        private readonly IEnumerable<OutputColorProfile> m_profiles;

        /// <summary>
        /// Occurs when the ok button on the colorselectorview is pressed.
        /// </summary>
        public ICommand CloseDialog { get; }
        
        public ColorSelectorViewModel(
            MultiColor argInitialColorInAdobe98,
            IEnumerable<OutputColorProfile> argRgbColorProfiles,
            string argSelectedProfilePath,
            bool argShowAllProfiles,
            string argAdobe98ProfilePath,
            string argRgbProofProfilePath,
            Action argOnOkButton,
            MultiColor.IHsvColorConverter argColorConverter = null) {
            m_profiles = argRgbColorProfiles;
            // An unknown path falls back to the first profile. First() throws on an empty
            // collection, so at least one profile is required. Path matching is case-sensitive.
            m_selectedProfile = 
                m_profiles.FirstOrDefault(p => p.Path.Equals(argSelectedProfilePath)) ?? m_profiles.First();
            m_adobe98ProfilePath = argAdobe98ProfilePath;
            // Without a matching proof path, the preview is transformed from the selected profile
            // into itself. ProofProfile is fixed after construction.
            ProofProfile =
                m_profiles.FirstOrDefault(p => p.Path.Equals(argRgbProofProfilePath)) ?? m_selectedProfile;
            // Null is allowed. The HSV updates then use the default converter, and the null is
            // passed on to MultiColor.FromRGB.
            m_colorConverter = argColorConverter;
            
            // The initial colour is given in Adobe RGB 98 and converted into the selected profile;
            // a null colour starts as black.
            var selectedColor = TransformColor(
                argInitialColorInAdobe98 ?? MultiColor.FromRGB(0f, 0f, 0f, m_colorConverter),
                m_adobe98ProfilePath, m_selectedProfile.Path);
            m_r = selectedColor.R;
            m_g = selectedColor.G;
            m_b = selectedColor.B;

            // This must run after m_selectedProfile is set, because the setter may replace a
            // non-recommended selection. R, G and B are not reconverted when that happens.
            ShowAllProfiles = argShowAllProfiles;
            // This must follow the RGB assignment so that H, S and V are derived from the
            // converted colour.
            UpdateHsv();
            // The command parameter is ignored; pressing OK only invokes the callback.
            CloseDialog = new SimpleCommand(argObject => argOnOkButton());
        }

        /// <summary>
        /// When this is set to <c>true</c>, <see cref="Profiles"/> will return all profiles, otherwise it will only
        /// return the recommended ones.
        /// The property <see cref="ViewModelBase.OnPropertyChanged"/> is raised.
        /// </summary>
        public bool ShowAllProfiles {
            get { return m_showAllProfiles; }
            set {
                m_showAllProfiles = value;
                // Hiding non-recommended profiles must not leave one selected. The Adobe RGB 98
                // profile is preferred, then the first profile.
                if (!m_showAllProfiles && !OutputColorProfile.IsRecommendedProfile(SelectedProfile)) {
                    SelectedProfile = m_profiles.FirstOrDefault(p => p.Path.Equals(m_adobe98ProfilePath)) ??
                                      m_profiles.First();
                }

                OnPropertyChanged(nameof(ShowAllProfiles));
                // The item list depends on both the filter and the toggle label, so it must be
                // refreshed here.
                OnPropertyChanged(nameof(ProfileListItems));
            }
        }
        
        /// <summary>
        /// Gets the <see cref="IEnumerable{T}"/> over all or the recommended <see cref="OutputColorProfile"/>s.
        /// </summary>
        public IEnumerable<OutputColorProfile> Profiles {
            get {
                if (!ShowAllProfiles)
                    return m_profiles.Where(OutputColorProfile.IsRecommendedProfile);
                return m_profiles;
            }
        }

        /// <summary>
        /// Gets the <see cref="IMenuItemViewModel"/>s to display in the color selector view.
        /// </summary>
        public IEnumerable<IMenuItemViewModel> ProfileListItems {
            get {
                // This uses the same filter as Profiles; the two must stay in agreement.
                var profiles = ShowAllProfiles ? m_profiles : m_profiles.Where(OutputColorProfile.IsRecommendedProfile);

                // The items are rebuilt on every read. Each item is checked by reference identity
                // with SelectedProfile. A separator and the show-all toggle always close the list.
                return profiles
                    .Select(p => new CheckableMenuItemViewModel(p.DisplayName, ReferenceEquals(SelectedProfile, p),
                        () => SelectedProfile = p))
                    .Concat(
                        new IMenuItemViewModel[] {
                            new SeparatorMenuItemViewModel(),
                            new CommandMenuItemViewModel(
                                ShowAllProfiles ? I18N.SHOW_ONLY_RECOMMENDED : I18N.SHOW_ALL,
                                ToggleShowAllProfiles)
                        });
            }
        }

        /// <summary>
        /// Gets or sets the currently selected <see cref="OutputColorProfile"/>.
        /// Setting this raises the <see cref="ViewModelBase.OnPropertyChanged"/> event with the following properties:
        ///     <see cref="SelectedProfile"/>,
        ///     <see cref="SelectedColorInProofProfile"/>.
        /// </summary>
        public OutputColorProfile SelectedProfile {
            get { return m_selectedProfile; }
            set {
                // This is a reference comparison: a different instance with the same path still
                // counts as a change.
                if (ReferenceEquals(m_selectedProfile, value))
                    return;

                m_selectedProfile = value;
                OnPropertyChanged(nameof(SelectedProfile));
                // Only the proof preview depends on the profile, because R, G and B keep their
                // numeric values.
                OnPropertyChanged(nameof(SelectedColorInProofProfile));
                OnPropertyChanged(nameof(ProfileListItems));
            }
        }

        /// <summary>
        /// Gets the <see cref="OutputColorProfile"/> in which the selected color is previewed.
        /// </summary>
        public OutputColorProfile ProofProfile { get; }

        /// <summary>
        /// Gets the color as represented in the preview color profile.
        /// </summary>
        public MultiColor SelectedColorInProofProfile => TransformColor(
            MultiColor.FromRGB(R, G, B, m_colorConverter), m_selectedProfile.Path, ProofProfile.Path);

        /// <summary>
        /// Gets the currently selected color in Adobe RGB 98.
        /// </summary>
        public MultiColor SelectedColorInAdobe98 => TransformColor(
            MultiColor.FromRGB(R, G, B, m_colorConverter), m_selectedProfile.Path, m_adobe98ProfilePath);

        /// <summary>
        /// The selected color's red component in the selected profile. From 0.0f to 1.0f
        /// </summary>
        public float R {
            get { return m_r; }
            set {
                // UpdateHsv runs even when the value is unchanged, so H, S and V notifications are
                // raised on every set.
                this.NotifyIfValueChanged(value, ref m_r, nameof(R));
                UpdateHsv();
            }
        }
        
        /// <summary>
        /// The selected color's green component in the selected profile. From 0.0f to 1.0f
        /// </summary>
        public float G {
            get { return m_g; }
            set {
                this.NotifyIfValueChanged(value, ref m_g, nameof(G));
                UpdateHsv();
            }
        }

        /// <summary>
        /// The selected color's blue component in the selected profile. From 0.0f to 1.0f
        /// </summary>
        public float B {
            get { return m_b; }
            set {
                this.NotifyIfValueChanged(value, ref m_b, nameof(B));
                UpdateHsv();
            }
        }

        /// <summary>
        /// The selected color's hue component. From 0.0f to 1.0f
        /// </summary>
        public float H {
            get { return m_h; }
            set {
                this.NotifyIfValueChanged(value, ref m_h, nameof(H));
                // Editing any HSV component recomputes all three RGB components from the current
                // H, S and V.
                UpdateRgb();
            }
        }

        /// <summary>
        /// The selected color's saturation component. From 0.0f to 1.0f
        /// </summary>
        public float S {
            get { return m_s; }
            set {
                this.NotifyIfValueChanged(value, ref m_s, nameof(S));
                UpdateRgb();
            }
        }

        /// <summary>
        /// The selected color's value component. From 0.0f to 1.0f
        /// </summary>
        public float V {
            get { return m_v; }
            set {
                this.NotifyIfValueChanged(value, ref m_v, nameof(V));
                UpdateRgb();
            }
        }

        private void ToggleShowAllProfiles() => ShowAllProfiles = !ShowAllProfiles;

        /// <summary>
        /// Transforms a color through several profiles.
        /// </summary>
        /// <param name="argInputColor">
        /// The color to transform.
        /// </param>
        /// <param name="argProfileChain">
        /// The profiles, starting with the color's current profile.
        /// </param>
        private static MultiColor TransformColor(MultiColor argInputColor, params string[] argProfileChain) {
            // For example, a chain of (Adobe 98 path, selected path) converts from Adobe RGB 98
            // into the selected profile. If the transform yields null, the input colour is
            // returned unchanged.
            return ColorTransformHelper.TransformColor(
                argInputColor,
                RenderingIntentEnum.Perceptual_Intent,
                argProfileChain) ?? argInputColor;
        }

        /// <summary>
        /// Updates the selected color's HSV component from its RGB component.
        /// (H, S and V will change)
        /// </summary>
        private void UpdateHsv() {
            (m_colorConverter ?? MultiColor.OpenCoreHsvColorConverter.DefaultInstance)
                .RGBtoHSV(m_r, m_g, m_b, out m_h, out m_s, out m_v);
            // R, G and B are not touched here, so only the derived values and the preview are
            // announced.
            OnPropertyChanged(nameof(H));
            OnPropertyChanged(nameof(S));
            OnPropertyChanged(nameof(V));
            OnPropertyChanged(nameof(SelectedColorInProofProfile));
        }

        /// <summary>
        /// Updates the selected color's RGB component from its HSV component.
        /// (R, G and B will change)
        /// </summary>
        private void UpdateRgb() {
            (m_colorConverter ?? MultiColor.OpenCoreHsvColorConverter.DefaultInstance)
                .HSVtoRGB(m_h, m_s, m_v, out m_r, out m_g, out m_b);
            // H, S and V were set by the caller, so only the derived RGB values and the preview
            // are announced.
            OnPropertyChanged(nameof(R));
            OnPropertyChanged(nameof(G));
            OnPropertyChanged(nameof(B));
            OnPropertyChanged(nameof(SelectedColorInProofProfile));
        }
    }
}
