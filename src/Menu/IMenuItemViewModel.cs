namespace GARTARO.C1.ViewModels.Menu
{
    /// <summary>
    /// An entry of a menu.
    /// </summary>
    public interface IMenuItemViewModel
    {
    }
}
