namespace GARTARO.C1.ViewModels.Commands;

/// <summary>
/// A set of application commands.
/// </summary>
public interface ICommands
{
}
