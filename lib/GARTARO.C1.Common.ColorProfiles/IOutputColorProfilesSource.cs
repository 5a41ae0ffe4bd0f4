using System.Collections.Generic;

namespace GARTARO.C1.Common.ColorProfiles
{
    /// <summary>
    /// Gives the ICC profiles that processed files can be written in.
    /// </summary>
    public interface IOutputColorProfilesSource
    {
        IEnumerable<OutputColorProfile> Profiles { get; }
    }
}
