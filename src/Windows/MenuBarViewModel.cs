namespace GARTARO.C1.ViewModels.Windows
{
    /// <summary>
    /// The menu bar of a window. The program creates it and hands it to the window view models,
    /// which expose it to their views.
    /// </summary>
    public class MenuBarViewModel : ViewModelBase
    {
    }
}
