namespace GARTARO.C1.ViewModels.Commands.Implementation
{
    /// <summary>
    /// A speed-edit shortcut: a key that, while held, edits a property of the image.
    /// </summary>
    public class SpeedEditShortcut
    {
    }
}
