using GARTARO.C1.Core.Interfaces.Commands;

namespace GARTARO.C1.ViewModels.Commands.Processing;

/// <summary>
/// A true result means the command was handled here, so the normal execution should not run.
/// </summary>
public interface ICommandOverrideProcessor
{
    /// <summary>
    /// All logic:
    /// 1. Optionally change the content of Command argument, cancel the Command from being executed if necessary
    /// 2. If some custom logic should execute completely differently than the Command, might handle it completely by it's own
    /// </summary>
    /// <param name="argCommand">Command to process</param>
    /// <returns></returns>
    bool TryHandleCommand(ICaptureOneCommand argCommand);
}
