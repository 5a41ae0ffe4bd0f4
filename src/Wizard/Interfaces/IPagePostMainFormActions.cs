using GARTARO.C1.Core.Interfaces;

namespace GARTARO.C1.ViewModels.Wizard.Interfaces;

/// <summary>
/// A wizard page with an action that runs after the main form is loaded.
/// </summary>
public interface IPagePostMainFormActions
{
    /// <summary>
    /// Runs the page's action through the actions of the loaded main form.
    /// </summary>
    void PostLoadedAction(IMainFormActionsProvider argMainFormActionsProvider);
}
