namespace GARTARO.C1.ViewModels.Wizard.Interfaces;

/// <summary>
/// A page of the onboarding wizard.
/// </summary>
public interface IWizardPage
{
    /// <summary>
    /// The settings of the wizard view while this page is shown.
    /// </summary>
    IWizardViewSettings WizardSettings { get; }

    /// <summary>
    /// Does the page get a step in the wizard's navigation bar.
    /// </summary>
    bool GenerateStepForPage { get; }

    /// <summary>
    /// The id of the page.
    /// </summary>
    string Id { get; }
}
