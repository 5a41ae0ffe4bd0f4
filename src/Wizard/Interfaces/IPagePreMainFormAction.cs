namespace GARTARO.C1.ViewModels.Wizard.Interfaces;

/// <summary>
/// A wizard page with an action that runs before the main form is loaded.
/// </summary>
public interface IPagePreMainFormAction
{
    /// <summary>
    /// Describes the action while it runs.
    /// </summary>
    string ActionDescription { get; }

    /// <summary>
    /// Runs the page's action before the main form is loaded.
    /// </summary>
    void Action();
}
