using System;

namespace GARTARO.C1.Core.Interfaces
{
    /// <summary>
    /// Tells that the destination document manager selected another process recipe.
    /// </summary>
    public class SelectedDestinationChangedArgs : EventArgs
    {
    }
}
