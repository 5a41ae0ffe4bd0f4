using System;

namespace GARTARO.C1.ViewModels.Commands
{
    /// <summary>
    /// Handles the update and execute events of an <see cref="IEditMultipleCommand"/>.
    /// </summary>
    public delegate void EditMultipleCommandEventHandler(object argSender, EventArgs argArgs);
}
