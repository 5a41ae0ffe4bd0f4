namespace GARTARO.C1.ViewModels.Wizard.Interfaces;

/// <summary>
/// Reports the company activation steps of the onboarding wizard to the user analytics.
/// </summary>
public interface IOnboardingWizardActivationAnalyticsReporter
{
    void TrackCompanyActivationPressed();

    void TrackCompanyActivationRejected();

    void TrackCompanyActivationApproved();
}
