namespace GARTARO.C1.ViewModels.Commands;

/// <summary>
/// Ratings are IEditMultipleCommand, so one invocation rates every selected image; RateRemove
/// clears the rating.
/// </summary>
public interface IRateCommands : ICommands
{
    IEditMultipleCommand RateRemove { get; }
    IEditMultipleCommand Rate1Star { get; }
    IEditMultipleCommand Rate2Stars { get; }
    IEditMultipleCommand Rate3Stars { get; }
    IEditMultipleCommand Rate4Stars { get; }
    IEditMultipleCommand Rate5Stars { get; }
}
