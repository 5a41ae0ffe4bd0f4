namespace GARTARO.C1.Common.ColorProfiles
{
    /// <summary>
    /// An ICC profile that processed images can be written in.
    /// </summary>
    public class OutputColorProfile
    {
        /// <summary>
        /// Is the profile one of those recommended for output.
        /// </summary>
        private readonly bool m_isRecommended;

        public OutputColorProfile(string argPath, string argDisplayName, bool argIsRecommended)
        {
            Path = argPath;
            DisplayName = argDisplayName;
            m_isRecommended = argIsRecommended;
        }

        /// <summary>
        /// The path of the profile's file.
        /// </summary>
        public string Path { get; }

        /// <summary>
        /// The name shown for the profile.
        /// </summary>
        public string DisplayName { get; }

        /// <summary>
        /// Tells whether the profile is one of those recommended for output.
        /// </summary>
        public static bool IsRecommendedProfile(OutputColorProfile argProfile)
        {
            return argProfile.m_isRecommended;
        }
    }
}
