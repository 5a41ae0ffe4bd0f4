using System;

namespace GARTARO.C1.ViewModels.Commands
{
    /// <summary>
    /// Base of every command of the program. The program attaches the command's work to
    /// <see cref="OnExecute"/>.
    /// </summary>
    public class Command
    {
        public event EventHandler? OnExecute;

        public void Execute()
        {
            OnExecute?.Invoke(this, EventArgs.Empty);
        }
    }
}
