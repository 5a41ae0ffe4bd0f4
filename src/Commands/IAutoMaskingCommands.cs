namespace GARTARO.C1.ViewModels.Commands;

/// <summary>
/// The commands that mask the subject or the background of the image automatically.
/// </summary>
public interface IAutoMaskingCommands
{
    Command MaskSubject { get; }
    Command MaskBackground { get; }
}
