using System;
using System.Windows.Input;
using GARTARO.C1.Core.License.Interfaces;
using GARTARO.C1.ViewModels.MVVM.Commands;
using GARTARO.C1.ViewModels.Wizard.Interfaces;

namespace GARTARO.C1.ViewModels.Wizard.Pages;

/// <summary>
/// Represents the last page of the wizard. You are supposed to view this page only if your license is free.
/// </summary>
public class EndHypePageViewModel : ViewModelBase, IWizardPage
{
    /// <summary>
    /// Evaluated on every read of IsAvailable, so the page's visibility follows the current licence
    /// rather than the licence at construction time.
    /// </summary>
    private readonly Func<bool> m_isAvailableByLicense;

    /// <inheritdoc />
    public EndHypePageViewModel(Action argNextAction, IWizardViewSettings argWizardViewSettings,
        Func<bool> argIsAvailableByLicense, string argId)
    {
        NextCommand = new SimpleCommand(obj =>
        {
            argNextAction();
        }, true);
        WizardSettings = argWizardViewSettings;
        m_isAvailableByLicense = argIsAvailableByLicense;
        Id = argId;
    }

    /// <inheritdoc />
    public ICommand NextCommand { get; }

    /// <inheritdoc />
    public bool GenerateStepForPage { get; }

    /// <inheritdoc />
    public IWizardViewSettings WizardSettings { get; }

    /// <inheritdoc />
    public string Id { get; }

    /// <inheritdoc />
    public bool IsAvailable => m_isAvailableByLicense();
}
