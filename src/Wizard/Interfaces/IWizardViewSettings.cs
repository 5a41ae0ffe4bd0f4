namespace GARTARO.C1.ViewModels.Wizard.Interfaces;

/// <summary>
/// What parts of the wizard view are visible and which moves are allowed.
/// </summary>
public interface IWizardViewSettings
{
    /// <summary>
    /// Is the navigation bar shown.
    /// </summary>
    bool ShowNavigationBar { get; set; }

    /// <summary>
    /// Are the steps shown in the navigation bar.
    /// </summary>
    bool ShowSteps { get; set; }

    /// <summary>
    /// Is the move forward button shown.
    /// </summary>
    bool ShowMoveForward { get; set; }

    /// <summary>
    /// Is the move back button shown.
    /// </summary>
    bool ShowMoveBack { get; set; }

    /// <summary>
    /// Can the wizard move to the next page.
    /// </summary>
    bool CanMoveForward { get; set; }

    /// <summary>
    /// Can the wizard move to the previous page.
    /// </summary>
    bool CanMoveBack { get; set; }
}
