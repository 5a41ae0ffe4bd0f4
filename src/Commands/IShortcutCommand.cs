using GARTARO.C1.Core.Interfaces.Commands;

namespace GARTARO.C1.ViewModels.Commands
{
    /// <summary>
    /// A command of the application that a keyboard shortcut can be bound to.
    /// </summary>
    public interface IShortcutCommand : ICaptureOneCommand
    {
    }
}
