/*
 * Activates the product from the company license data and then moves the wizard forward.
 * ActivateCompany runs ActivateCompanyVersionExecute. It disables the button, fills activation
 * info from the company product key and builds an ActivationRequest from the license file
 * handler's LicenseInfo. It then awaits the identity manager, whose callback turns the result into
 * ErrorMessage. On rejection the button is re-enabled. On approval the token's max version is
 * stored and NextCommand runs the wizard's next action. ErrorOccurred follows ErrorMessage, so the
 * view only needs to bind both.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Input;
using GARTARO.C1.Core.License;
using GARTARO.C1.Core.License.Interfaces;
using GARTARO.C1.IdentityManagement;
using GARTARO.C1.IdentityManagement.ActivationResults;
using GARTARO.C1.IdentityManagement.Interfaces;
using GARTARO.C1.IdentityManagement.ResponseMessages;
using GARTARO.C1.ViewModels.MVVM.Commands;
using GARTARO.C1.ViewModels.Wizard.Interfaces;

namespace GARTARO.C1.ViewModels.Wizard.Pages;

/// <summary>
/// Represents a wizard page allowing the user to enter activation information provided by their company.
/// </summary>
public class CompanyActivationPageViewModel : ViewModelBase, IWizardPage
{
    private readonly IIdentityManager m_identityManager;
    private readonly IOnboardingWizardActivationAnalyticsReporter m_analyticsReporter;
    private readonly ILicenseFileHandler m_licenseFileHandler;
    /// <summary>
    /// Maps an activation result to the text shown to the user; called from the callback given to
    /// Activate, not from the awaited response.
    /// </summary>
    private readonly Func<ActivationResponseEnum, string> m_getErrorMessage;

    /// <summary>
    /// Starts true so the button works on first display; it is cleared while a request is in
    /// flight.
    /// </summary>
    private bool m_companyActivationButtonEnabled = true;
    private bool m_errorOccurred;
    private string m_errorMessage = string.Empty;

    /// <inheritdoc />
    public CompanyActivationPageViewModel(Func<ActivationResponseEnum, string> argGetErrorMessage, Action argNextAction,
        IWizardViewSettings argWizardSettings, string argId, IOnboardingWizardActivationAnalyticsReporter argAnalyticsReporter,
        IIdentityManager argIdentityManager, ILicenseFileHandler argLicenseFileHandler)
    {
        m_getErrorMessage = argGetErrorMessage;
        WizardSettings = argWizardSettings;
        Id = argId;
        m_analyticsReporter = argAnalyticsReporter;
        ActivateCompany = new SimpleCommandAsync(ActivateCompanyVersionExecute);
        m_identityManager = argIdentityManager;
        m_licenseFileHandler = argLicenseFileHandler;
        // NextCommand can always execute; both the user and a successful activation go through it
        // to reach the wizard's next action.
        NextCommand = new SimpleCommand(obj =>
            {
                argNextAction();
            }, true
        );
    }

    /// <inheritdoc />
    public string Id { get; }

    /// <inheritdoc />
    public IWizardViewSettings WizardSettings { get; }

    /// <summary>
    /// Is the company activation button enabled. The company activation button control enabled state based on data state (the Activate command depends on this state).
    /// </summary>
    public bool CompanyActivationButtonEnabled
    {
        get => m_companyActivationButtonEnabled;
        set => NotifyIfValueChanged(value, ref m_companyActivationButtonEnabled);
    }

    /// <summary>
    /// An error message to be shown on the UI in case there was a problem with the company activation.
    /// </summary>
    public string ErrorMessage
    {
        get => m_errorMessage;
        set
        {
            if (NotifyIfValueChanged(value, ref m_errorMessage))
            {
                // Runs only when NotifyIfValueChanged reports a change; a null or empty message
                // clears ErrorOccurred, any other text sets it.
                ErrorOccurred = !string.IsNullOrEmpty(ErrorMessage);
            }
        }
    }

    /// <summary>
    /// Did a error occur during the company activation process.
    /// </summary>
    public bool ErrorOccurred
    {
        get => m_errorOccurred;
        set => NotifyIfValueChanged(value, ref m_errorOccurred);
    }

    /// <inheritdoc />
    public ICommandAsync ActivateCompany { get; }

    /// <inheritdoc />
    public ICommand NextCommand { get; }

    /// <inheritdoc />
    public async Task ActivateCompanyVersionExecute()
    {
        // Disabled before the first await so a second press cannot start another activation while
        // this one runs.
        DisableWizardButtons();
        m_analyticsReporter.TrackCompanyActivationPressed();
        var licenseInfo = m_licenseFileHandler.LicenseInfo;
        // Called before the request fields are read from licenseInfo, so the request is built
        // after the company product key has been applied.
        m_licenseFileHandler.FillActivationInfo(licenseInfo.CompanyProductKey);
        var activationRequest = new ActivationRequest(licenseInfo.RegistrationKey, licenseInfo.Email,
            licenseInfo.ActivationToken, licenseInfo.ComputerName, licenseInfo.ProfileID,
            B2CConfig.ClientMajorMinorVersionString, LicenseHelpers.GetProductKeyWithDashes(licenseInfo.ProductKey),
            licenseInfo.HardwareId);
        // Error text reaches the UI only through this callback; the returned response is used just
        // for Success and TokenInfo.
        IdentityResponse response = await m_identityManager.Activate(activationRequest, argActivationResult =>
        {
            ErrorMessage = m_getErrorMessage(argActivationResult);
        }, 30);
        // On rejection nothing is written to the license file, and the button is re-enabled so the
        // user can retry.
        if (!response.Success)
        {
            m_analyticsReporter.TrackCompanyActivationRejected();
            EnableWizardButtons();
            return;
        }
        IdTokenInfo tokenInfo = response.TokenInfo;
        // Only the max version from the token is recorded here, with null as the first argument.
        m_licenseFileHandler.FillActivationResultInfo(null, tokenInfo.MaxVersion);
        m_analyticsReporter.TrackCompanyActivationApproved();
        // The button is left disabled on success because the page advances right away.
        NextCommand.Execute(null);
    }

    private void DisableWizardButtons()
    {
        CompanyActivationButtonEnabled = false;
    }

    private void EnableWizardButtons()
    {
        CompanyActivationButtonEnabled = true;
    }

    /// <inheritdoc />
    public bool GenerateStepForPage => false;
}
