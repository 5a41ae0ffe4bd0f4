/*
 * Exposes a recipe's colour profile settings to a menu: the offered profiles, limited to
 * recommended ones unless ShowAllProfiles is set, and the selected profile found by path. Reads
 * and writes go straight to Settings. The base class forwards settings changes to
 * OnSettingsPropertyChanged, which raises the matching view notifications, and choosing a profile
 * also runs the supplied callback.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GARTARO.C1.Common.ColorProfiles;
using GARTARO.C1.Core.DestinationProcessing;
using GARTARO.C1.ViewModels.Tools.Export.DefaultExportSettings;

namespace GARTARO.C1.ViewModels.Tools.Output
{
    /// <summary>
    /// The ICC profile choice of a recipe: the recommended profiles, or all of them.
    /// </summary>
    public class OutputColorProfileMenuViewModel : OutputSettingsMenuViewModelBase<IColorProfileProcessingSettings>
    {
        private readonly IOutputColorProfilesSource m_profilesSource;
        private readonly Action m_destinationDocumentManagerCheckForDefault;

        /// <param name="argProfilesSource">The profiles to offer.</param>
        /// <param name="argDestinationDocumentManagerCheckForDefault">Run after a profile was chosen.</param>
        public OutputColorProfileMenuViewModel(IOutputColorProfilesSource argProfilesSource, Action argDestinationDocumentManagerCheckForDefault)
            : base(DefaultBasicProcessingSettings.Default)
        {
            m_profilesSource = argProfilesSource;
            m_destinationDocumentManagerCheckForDefault = argDestinationDocumentManagerCheckForDefault;
        }

        public IEnumerable<OutputColorProfile> Profiles =>
            ShowAllProfiles ? m_profilesSource.Profiles : m_profilesSource.Profiles.Where(OutputColorProfile.IsRecommendedProfile);

        public bool ShowAllProfiles
        {
            get => Settings.ShowAllProfiles;
            set => Settings.ShowAllProfiles = value;
        }

        /// <summary>
        /// The profile whose path the recipe holds; null when it names none of the profiles.
        /// </summary>
        public OutputColorProfile? SelectedProfile
        {
            // The lookup uses the full list, not the filtered one, so a chosen profile that is not
            // recommended is still found while only recommended ones are listed.
            get => m_profilesSource.Profiles.FirstOrDefault(p => p.Path == Settings.ColorProfilePath);
            set
            {
                // A null choice is ignored, leaving the recipe's path unchanged and skipping the
                // callback.
                if (value == null)
                {
                    return;
                }

                Settings.ColorProfilePath = value.Path;
                m_destinationDocumentManagerCheckForDefault();
            }
        }

        protected override void OnSettingsPropertyChanged(string? argPropertyName)
        {
            switch (argPropertyName)
            {
                // A new path changes which profile is selected. ShowAllProfiles changes the
                // filtered list as well as its own value.
                case nameof(IColorProfileProcessingSettings.ColorProfilePath):
                    OnPropertyChanged(nameof(SelectedProfile));
                    break;
                case nameof(IColorProfileProcessingSettings.ShowAllProfiles):
                    OnPropertyChanged(nameof(ShowAllProfiles));
                    OnPropertyChanged(nameof(Profiles));
                    break;
            }
        }
    }
}
