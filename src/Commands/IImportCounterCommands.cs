namespace GARTARO.C1.ViewModels.Commands;

/// <summary>
/// The counter numbers imported images; Reset, Set and SetIncrement control its value and its step.
/// </summary>
public interface IImportCounterCommands : ICommands
{
    Command ResetImportCounter { get; }
    Command SetImportCounter { get; }
    Command SetImportCounterIncrement { get; }

}
