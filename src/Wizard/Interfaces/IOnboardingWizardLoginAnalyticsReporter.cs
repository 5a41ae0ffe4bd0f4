namespace GARTARO.C1.ViewModels.Wizard.Interfaces;

/// <summary>
/// Reports the sign-up steps of the onboarding wizard to the user analytics.
/// </summary>
public interface IOnboardingWizardLoginAnalyticsReporter
{
    void TrackSignupPressed();

    void TrackSignupApproved();

    void TrackSignupRejected();

    void TrackProfileId(string? argProfileId);
}
