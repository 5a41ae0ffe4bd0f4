namespace GARTARO.C1.ViewModels.PasswordManagement
{
    /// <summary>
    /// Manages the passwords of the locks.
    /// </summary>
    public interface ILocksPasswordManager
    {
    }
}
