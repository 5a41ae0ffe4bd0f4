namespace GARTARO.C1.ViewModels.MVVM
{
    /// <summary>
    /// Shows a message box to the user.
    /// </summary>
    public interface IMessageBoxPresenter
    {
        void Show(string argTitle, string argMessage);
    }
}
