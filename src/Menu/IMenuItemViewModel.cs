namespace GARTARO.C1.ViewModels.Menu
{
    /// <summary>
    /// An item of a menu.
    /// </summary>
    public interface IMenuItemViewModel
    {
    }
}
