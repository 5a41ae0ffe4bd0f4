namespace GARTARO.C1.ViewModels.Commands;

/// <summary>
/// A set of related commands that a consumer depends on instead of the commands themselves.
/// </summary>
public interface ICommands
{
}
