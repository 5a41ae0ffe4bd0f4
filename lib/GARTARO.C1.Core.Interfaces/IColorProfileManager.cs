using System;

namespace GARTARO.C1.Core.Interfaces
{
    /// <summary>
    /// Holds the colour profiles used to display images.
    /// </summary>
    public interface IColorProfileManager
    {
        event EventHandler ProofProfileChanged;
    }
}
