using System;
using System.Threading.Tasks;
using GARTARO.C1.IdentityManagement;
using GARTARO.C1.IdentityManagement.Interfaces;
using GARTARO.C1.IdentityManagement.ResponseMessages;
using GARTARO.C1.Localization;
using GARTARO.C1.ViewModels.MVVM.Commands;
using GARTARO.C1.ViewModels.Wizard.Interfaces;
using GARTARO.ResharperAnnotations;

namespace GARTARO.C1.ViewModels.Wizard.Pages;

/// <summary>
/// Represents the page showing login/signup controls for the wizard.
/// </summary>
public class LoginIdentityManagementPageViewModel : ViewModelBase, IWizardPage
{
    [NotNull] private readonly Action m_closeWizardAction;
    [NotNull] private readonly IIdentityManager m_identityManager;
    [NotNull] private readonly Action<IdTokenInfo> m_onIdTokenInfoReceived;
    [NotNull] private readonly Action m_deactivateAndShutDown;
    [NotNull] private readonly Func<string> m_activeProfileEmail;
    [NotNull] private readonly Func<string> m_activeProfileLicenseCode;
    [NotNull] private readonly Func<string> m_activeProfileId;
    [NotNull] private readonly IOnboardingWizardLoginAnalyticsReporter m_analyticsReporter;
    [NotNull] private readonly string m_uiLanguage;
    private string m_errorMessage;
    private bool m_errorOccurred;
    private bool m_incorrectActivationProfileError;
    private bool m_showTrialActivationPage;
    private bool m_showRetryButton;
    private bool m_showBackgroundImage;
    private bool m_isMajorUpgrade;
    private bool m_isCompany;

    /// <inheritdoc />
    public LoginIdentityManagementPageViewModel([NotNull] Action<bool> argNextAction,
        [NotNull] Action argCloseWizardAction,
        [NotNull] IWizardViewSettings argWizardSettings, string argId,
        [NotNull] IOnboardingWizardLoginAnalyticsReporter argAnalyticsReporter,
        [NotNull] IIdentityManager argIdentityManager,
        [NotNull] Action<IdTokenInfo> argOnIdTokeInfoReceived,
        [NotNull] Action argDeactivateAndShutDown,
        [NotNull] Func<string> argActiveProfileEmail, [NotNull] Func<string> argActiveProfileLicenseCode,
        [NotNull] Func<string> argActiveProfileId, [NotNull] string argUILanguage, [NotNull] bool argIsMajorUpgrade, [NotNull] bool isCompany)
    {
        NextCommand = new SimpleCommand(obj =>
        {
            // The flag is read when the command runs, not when it is built, so the value set in
            // UpdateLicenseAndMoveToNextPage decides whether the trial activation page follows.
            argNextAction(m_showTrialActivationPage);
        }, true);
        WizardSettings = argWizardSettings;
        m_closeWizardAction = argCloseWizardAction;
        Id = argId;
        m_analyticsReporter = argAnalyticsReporter;
        m_identityManager = argIdentityManager;
        m_onIdTokenInfoReceived = argOnIdTokeInfoReceived;
        m_deactivateAndShutDown = argDeactivateAndShutDown;
        m_activeProfileEmail = argActiveProfileEmail;
        m_activeProfileLicenseCode = argActiveProfileLicenseCode;
        m_activeProfileId = argActiveProfileId;
        m_uiLanguage = argUILanguage;
        m_isMajorUpgrade = argIsMajorUpgrade;
        DeactivateCommand = new SimpleCommand(Deactivate, true);
        m_isCompany = isCompany;
        // At start no error is shown, so the page opens with the background image visible and no
        // retry button.
        SetVisibilityParams(false, m_isCompany);
    }

    /// <summary>
    /// Display an error message <see cref="ErrorMessage"/> on UI which has a retry button. That means when user
    /// faces an error and clicks retry, the login/signup page will be rendered again.
    /// Based on a wizard where the main window is in the body, and login/signup page is used as a popup.
    /// </summary>
    public void SetVisibilityParams(bool didErrorHappen, bool isCompany)
    {
        // The retry layout is used only for a company error; any other call, including one for a
        // non-company error, restores the normal layout.
        if (didErrorHappen && isCompany)
        {
            IncorrectActivationProfileError = false;
            ShowBackgroundImage = false;
            ShowRetryButton = true;
        }
        else
        {
            ShowBackgroundImage = true;
            ShowRetryButton = false;
        }
    }

    /// <summary>
    /// The error message shown to the user.
    /// </summary>
    public string ErrorMessage
    {
        get => m_errorMessage;
        set
        {
            if (NotifyIfValueChanged(value, ref m_errorMessage))
            {
                ErrorOccurred = !string.IsNullOrEmpty(ErrorMessage);
            }
        }
    }

    /// <summary>
    /// Does an error message <see cref="ErrorMessage"/> occur on UI.
    /// </summary>
    public bool ErrorOccurred
    {
        get => m_errorOccurred;
        set => NotifyIfValueChanged(value, ref m_errorOccurred);
    }

    /// <summary>
    /// OK for domain X but you're logging into to the account which was for domain Y.
    /// </summary>
    public bool IncorrectActivationProfileError
    {
        get => m_incorrectActivationProfileError;
        set => NotifyIfValueChanged(value, ref m_incorrectActivationProfileError);
    }

    /// <summary>
    /// Display retry button to user to navigate to the login page in case they error
    /// </summary>
    public bool ShowRetryButton
    {
        get => m_showRetryButton;
        set => NotifyIfValueChanged(value, ref m_showRetryButton);
    }

    /// <summary>
    /// Display background image to user in change password window
    /// </summary>
    public bool ShowBackgroundImage
    {
        get => m_showBackgroundImage;
        set => NotifyIfValueChanged(value, ref m_showBackgroundImage);
    }

    /// <summary>
    /// The command asking for the login/signup page to be shown to the user.
    /// </summary>
    [NotNull]
    public System.Windows.Input.ICommand NextCommand { get; }

    /// <summary>
    /// The command asking the current user to be deactivated and to quit the application (this is not exactly the same as logout).
    /// </summary>
    [NotNull]
    public System.Windows.Input.ICommand DeactivateCommand { get; }

    /// <inheritdoc />
    [NotNull]
    public IWizardViewSettings WizardSettings { get; }

    /// <inheritdoc />
    public string Id { get; }

    /// <inheritdoc />
    public bool GenerateStepForPage => false;

    /// <summary>
    /// Signs the user up for a new account on this device.
    /// </summary>
    public async Task Signup()
    {
        await LoginSignupExecute(
            argLoginSignupPressed: m_analyticsReporter.TrackSignupPressed,
            argLoginSignupApproved: m_analyticsReporter.TrackSignupApproved,
            argLoginSignupRejected: m_analyticsReporter.TrackSignupRejected,
            argLogProfileId: m_analyticsReporter.TrackProfileId
        );
    }

    /// <summary>
    /// Removes the user id and tokens from the device, and shuts down the application.
    /// </summary>
    public void Deactivate(object argParam)
    {
        // The error state is cleared before shutdown so nothing stale remains bound while the
        // application closes.
        ErrorMessage = string.Empty;
        IncorrectActivationProfileError = false;
        m_deactivateAndShutDown();
    }

    private async Task<bool> LoginSignupExecute([NotNull] Action argLoginSignupPressed,
        [NotNull] Action argLoginSignupApproved, [NotNull] Action argLoginSignupRejected,
        [NotNull] Action<string> argLogProfileId)
    {
        argLoginSignupPressed();
        ErrorMessage = string.Empty;
        // The licence code is sent only when the active profile has an email; otherwise an empty
        // key is sent.
        string companyLicenseKey = string.IsNullOrEmpty(m_activeProfileEmail()) ? "" : m_activeProfileLicenseCode();
        IncorrectActivationProfileError = false;
        IdentityResponse response = await m_identityManager.InteractiveTokenRequest(SetErrorMessages, m_uiLanguage,
            companyLicenseKey, Constants.C_180_MINUTES_CONNECTION_TIMEOUT);
        IdTokenInfo idTokenInfo = response.TokenInfo;
        // The profile id is logged for a major upgrade or for a device with no active profile yet;
        // it may be null when no token came back.
        if (m_isMajorUpgrade || string.IsNullOrEmpty(m_activeProfileId()))
        {
            argLogProfileId(idTokenInfo?.ProfileId);
        }
        // This is to track a new account and notify that person does not belong to any companies yet
        if (idTokenInfo != null && m_isCompany && string.IsNullOrEmpty(idTokenInfo.CompanyLicenseKey))
        {
            ErrorMessage = Localize.USER_IS_NOT_WHITELISTED_ERROR_MESSAGE;
            SetVisibilityParams(true, m_isCompany);
            return false;
        }
        else if (response.Success || IncorrectActivationProfileError && m_isMajorUpgrade)
        {
            UpdateLicenseAndMoveToNextPage(argLoginSignupApproved, idTokenInfo);
            ErrorMessage = string.Empty;
            return true; // step forward
        }
        argLoginSignupRejected();
        return false; // do not step forward
    }

    private void UpdateLicenseAndMoveToNextPage([NotNull] Action argLoginSignupApproved,
        [NotNull] IdTokenInfo argIdTokenInfo)
    {
        m_onIdTokenInfoReceived(argIdTokenInfo);
        argLoginSignupApproved();
        // The trial activation page is requested only when the token carries a trial licence key.
        m_showTrialActivationPage = !string.IsNullOrEmpty(argIdTokenInfo.TrialLicenseKey);
        NextCommand.Execute(null);
    }

    private void SetErrorMessages(IdentityErrorInfo argResponse)
    {
        // Set from every error response, so an earlier C511 does not carry over to a later,
        // different error.
        IncorrectActivationProfileError = argResponse.ActivationResponseCode == IdentityResponseCode.C511;
        if (IncorrectActivationProfileError && m_isCompany)
        {
            ErrorMessage = Localize.USER_IS_NOT_WHITELISTED_ERROR_MESSAGE;
            SetVisibilityParams(true, m_isCompany);
        }
        else
        {
            ErrorMessage = IncorrectActivationProfileError
            ? Localize.WIZARD_IDENTITY_INCORRECT_ACTIVATION_PROFILE
            : ActivationMessagesLocaliser.GetErrorMessage(argResponse.ActivationResponseCode);
            // The correlation id and then the MSAL error code are appended on separate lines, so
            // the shown text can be up to three lines.
            if (argResponse.CorrelationId != null)
            {
                ErrorMessage = string.Join(Environment.NewLine, ErrorMessage, argResponse.CorrelationId);
            }
            if (argResponse.MsalErrorCode != null)
            {
                ErrorMessage = string.Join(Environment.NewLine, ErrorMessage, argResponse.MsalErrorCode);
            }
        }
    }
}
