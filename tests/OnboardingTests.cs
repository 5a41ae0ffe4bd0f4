/*
 * Exercises the onboarding wizard's view models, the splash screen and tour step data through
 * NSubstitute fakes and plain delegates handed to each constructor. Pages are driven the way the
 * wizard drives them: Action first, then PostLoadedAction with the main form, or an async
 * activation or signup call whose identity fake decides success or failure. Counters and lists
 * captured by those delegates record what a page did, such as moving to the next page, handing on
 * a token or shutting down. The company and login tests share setup helpers that fix the licence
 * data and the identity response before any page call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using GARTARO.C1.Core.Interfaces;
using GARTARO.C1.Core.License.Interfaces;
using GARTARO.C1.Core.Wizard;
using GARTARO.C1.IdentityManagement;
using GARTARO.C1.IdentityManagement.ActivationResults;
using GARTARO.C1.IdentityManagement.Interfaces;
using GARTARO.C1.IdentityManagement.ResponseMessages;
using GARTARO.C1.Localization;
using GARTARO.C1.ViewModels.SplashScreen;
using GARTARO.C1.ViewModels.Tours.Entities;
using GARTARO.C1.ViewModels.Tours.Entities.Data;
using GARTARO.C1.ViewModels.Wizard;
using GARTARO.C1.ViewModels.Wizard.Interfaces;
using GARTARO.C1.ViewModels.Wizard.Pages;
using NSubstitute;
using Xunit;

namespace GARTARO.C1.ViewModels.Tests
{
    public class OnboardingTests
    {
        [Fact]
        public void WizardViewSettings_NotifiesOnlyOnChange()
        {
            // Setting ShowNavigationBar to true twice must raise one event, and setting
            // CanMoveForward to false must raise none, so both start false and a setter only
            // notifies when the value actually differs.
            var settings = new WizardViewSettingsViewModel();
            var changed = new List<string?>();
            settings.PropertyChanged += (s, e) => changed.Add(e.PropertyName);

            settings.ShowNavigationBar = true;
            settings.ShowNavigationBar = true;
            settings.CanMoveForward = false;

            Assert.Equal(new[] { nameof(IWizardViewSettings.ShowNavigationBar) }, changed);
            Assert.True(settings.ShowNavigationBar);
        }

        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void LayoutPage_UpdatesWorkspaceAndSavesOnlyWhenChanged(bool argChanged)
        {
            // The fake reports whether the layout actually changed; the inline data covers both
            // answers.
            var updater = Substitute.For<IWorkspaceUpdater>();
            updater.UpdateActiveWorkspace(Arg.Any<ToolPanelPosition>(), Arg.Any<ThumbnailBrowserPosition>()).Returns(argChanged);
            var page = new LayoutPageViewModel(new WizardViewSettingsViewModel(), updater, () => true, "layout");

            // Action runs before PostLoadedAction, matching the wizard order, and the update is
            // checked against the page's own chosen positions.
            page.Action();
            page.PostLoadedAction(Substitute.For<IMainFormActionsProvider>());

            updater.Received(1).UpdateActiveWorkspace(page.ToolPanelPosition, page.ThumbnailBrowserPosition);
            // Saving is expected exactly once when the update reports a change, and never
            // otherwise.
            updater.Received(argChanged ? 1 : 0).SaveActiveWorkspace();
        }

        [Fact]
        public void ImportPage_DemoContentByDefault_DiskFilesImportedAfterMainFormLoads()
        {
            var demo = Substitute.For<IImportDemoContentManager>();
            var mainForm = Substitute.For<IMainFormActionsProvider>();
            // The dialog delegate stands in for the file picker and returns a confirmed pick of
            // two files.
            var page = new ImportPageViewModel(() => { }, new WizardViewSettingsViewModel(), demo,
                () => new ImportFromDiskDialogResult(true, new[] { "a.jpg", "b.jpg" }), () => true, "import");

            // With no disk import chosen yet, Action falls back to the demo content.
            page.Action();
            demo.Received(1).ExtractAndSetupDemoContentToTargetLocation();

            // Choosing disk import and running Action again must not extract the demo content a
            // second time, so the received count stays at one.
            page.ImportFromDiskCommand.Execute(null);
            page.Action();
            // The chosen files are imported only once the main form is available, in the order
            // they were picked.
            page.PostLoadedAction(mainForm);

            Assert.True(page.WillImportFromDisk);
            Assert.False(page.WillImportDemoContent);
            demo.Received(1).ExtractAndSetupDemoContentToTargetLocation();
            mainForm.Received(1).PerformSilentImport(Arg.Is<List<string>>(f => f.SequenceEqual(new[] { "a.jpg", "b.jpg" })));
        }

        [Fact]
        public void ImportPage_CancelledDialogKeepsDemoContentAndImportsNothing()
        {
            var mainForm = Substitute.For<IMainFormActionsProvider>();
            var page = new ImportPageViewModel(() => { }, new WizardViewSettingsViewModel(), Substitute.For<IImportDemoContentManager>(),
                () => new ImportFromDiskDialogResult(false, Array.Empty<string>()), () => true, "import");

            // A dialog that returns false leaves the demo content choice in place, so the main
            // form receives no import call at all.
            page.ImportFromDiskCommand.Execute(null);
            page.PostLoadedAction(mainForm);

            Assert.False(page.WillImportFromDisk);
            Assert.True(page.WillImportDemoContent);
            mainForm.DidNotReceiveWithAnyArgs().PerformSilentImport(default!);
        }

        [Fact]
        public void Pages_AreAvailableOnlyAsTheCurrentLicenceAllows()
        {
            // IsAvailable reads the licence delegate on every access, so flipping the captured
            // flag changes the answer without rebuilding the page.
            bool licensed = false;
            var endPage = new EndHypePageViewModel(() => { }, new WizardViewSettingsViewModel(), () => licensed, "end");

            Assert.False(endPage.IsAvailable);
            licensed = true;
            Assert.True(endPage.IsAvailable);
        }

        /// <summary>
        /// Builds a company activation page whose licence info has fixed keys; the ten-character
        /// product key lets tests check the hyphenated form sent in the request. The error text
        /// delegate turns a refusal code into "refused: " plus its number, and the next-page
        /// delegate increments a local counter.
        /// </summary>
        private static (CompanyActivationPageViewModel Page, IIdentityManager Identity, ILicenseFileHandler Licence,
            IOnboardingWizardActivationAnalyticsReporter Reporter, Func<int> NextCount) CreateCompanyPage()
        {
            var identity = Substitute.For<IIdentityManager>();
            var licence = Substitute.For<ILicenseFileHandler>();
            var info = Substitute.For<ILicenseInfo>();
            info.CompanyProductKey.Returns("company");
            info.RegistrationKey.Returns("registration");
            info.ProductKey.Returns("ABCDEFGHIJ");
            info.HardwareId.Returns("hardware");
            licence.LicenseInfo.Returns(info);
            var reporter = Substitute.For<IOnboardingWizardActivationAnalyticsReporter>();
            int next = 0;
            var page = new CompanyActivationPageViewModel(r => "refused: " + (int)r, () => next++, new WizardViewSettingsViewModel(),
                "company", reporter, identity, licence);
            // The counter is returned as a function because returning the int itself would copy
            // its value before any page call increments it.
            return (page, identity, licence, reporter, () => next);
        }

        [Fact]
        public async Task CompanyActivation_ActivatesWithLicenceKeyAndMovesOn()
        {
            var (page, identity, licence, reporter, nextCount) = CreateCompanyPage();
            // The fake succeeds with a token whose MaxVersion the page must pass on to the licence
            // handler.
            identity.Activate(Arg.Any<ActivationRequest>(), Arg.Any<Action<ActivationResponseEnum>>(), Arg.Any<int>())
                .Returns(Task.FromResult(new IdentityResponse(true, new IdTokenInfo { MaxVersion = "16.5" })));

            await page.ActivateCompanyVersionExecute();

            // Activation first fills the licence with the company product key; the request then
            // carries the product key split into two five-character groups, so "ABCDEFGHIJ"
            // becomes "ABCDE-FGHIJ", and the timeout argument must be exactly 30.
            licence.Received(1).FillActivationInfo("company");
            await identity.Received(1).Activate(
                Arg.Is<ActivationRequest>(r => r.ProductKey == "ABCDE-FGHIJ" && r.RegistrationKey == "registration"
                    && r.HardwareId == "hardware" && r.ClientVersion == B2CConfig.ClientMajorMinorVersionString),
                Arg.Any<Action<ActivationResponseEnum>>(), 30);
            licence.Received(1).FillActivationResultInfo(null, "16.5");
            reporter.Received(1).TrackCompanyActivationApproved();
            // Success advances the wizard exactly once and leaves no error.
            Assert.Equal(1, nextCount());
            Assert.False(page.ErrorOccurred);
        }

        [Fact]
        public async Task CompanyActivation_FailureShowsItsMessageAndStays()
        {
            var (page, identity, licence, reporter, nextCount) = CreateCompanyPage();
            identity.Activate(Arg.Any<ActivationRequest>(), Arg.Any<Action<ActivationResponseEnum>>(), Arg.Any<int>())
                .Returns(c =>
                {
                    // The fake invokes the page's refusal callback with code 7 before returning a
                    // failed response, so the error text comes from that callback.
                    c.Arg<Action<ActivationResponseEnum>>()((ActivationResponseEnum)7);
                    return Task.FromResult(new IdentityResponse(false, null));
                });

            await page.ActivateCompanyVersionExecute();

            Assert.Equal("refused: 7", page.ErrorMessage);
            Assert.True(page.ErrorOccurred);
            // After a refusal the page stays put, re-enables the activation button and never
            // writes result info to the licence.
            Assert.True(page.CompanyActivationButtonEnabled);
            Assert.Equal(0, nextCount());
            reporter.Received(1).TrackCompanyActivationRejected();
            licence.DidNotReceiveWithAnyArgs().FillActivationResultInfo(default, default!);
        }

        /// <summary>
        /// Holds the fakes and recorders for the login page tests. Create passes list and counter
        /// delegates so each call the page makes is captured: Next.Add records the flag given when
        /// moving on, Tokens.Add records handed-on tokens, and the deactivate delegate counts
        /// shutdowns.
        /// </summary>
        private sealed class LoginSetup
        {
            public IIdentityManager Identity { get; } = Substitute.For<IIdentityManager>();
            public IOnboardingWizardLoginAnalyticsReporter Reporter { get; } = Substitute.For<IOnboardingWizardLoginAnalyticsReporter>();
            public List<bool> Next { get; } = new();
            public List<IdTokenInfo> Tokens { get; } = new();
            public int Deactivated { get; private set; }
            public string Email { get; set; } = "user@example.com";

            public LoginIdentityManagementPageViewModel Create(bool argIsCompany) => new(Next.Add, () => { },
                new WizardViewSettingsViewModel(), "login", Reporter, Identity, Tokens.Add, () => Deactivated++,
                () => Email, () => "LICENCE-CODE", () => "profile", "en", false, argIsCompany);

            /// <summary>
            /// Configures every interactive token request to return the given response; when an
            /// error is supplied, the page's error callback is invoked with it before the response
            /// is returned, as in a failed sign-in.
            /// </summary>
            public void Respond(IdentityResponse argResponse, IdentityErrorInfo? argError = null) =>
                Identity.InteractiveTokenRequest(Arg.Any<Action<IdentityErrorInfo>>(), Arg.Any<string>(), Arg.Any<string>(), Arg.Any<int>())
                    .Returns(c =>
                    {
                        if (argError != null)
                        {
                            c.Arg<Action<IdentityErrorInfo>>()(argError);
                        }
                        return Task.FromResult(argResponse);
                    });
        }

        [Fact]
        public async Task Login_SignupSuccessHandsOnTokenAndMovesToTrialPage()
        {
            var setup = new LoginSetup();
            var token = new IdTokenInfo { ProfileId = "p1", TrialLicenseKey = "trial" };
            setup.Respond(new IdentityResponse(true, token));
            var page = setup.Create(false);

            await page.Signup();

            // The request carries the language, the licence code and the 180-minute timeout
            // constant.
            await setup.Identity.Received(1).InteractiveTokenRequest(Arg.Any<Action<IdentityErrorInfo>>(), "en", "LICENCE-CODE",
                Constants.C_180_MINUTES_CONNECTION_TIMEOUT);
            Assert.Equal(new[] { token }, setup.Tokens);
            // A token with a trial licence key is passed on once and the wizard moves on with
            // true.
            Assert.Equal(new[] { true }, setup.Next);
            setup.Reporter.Received(1).TrackSignupApproved();
            Assert.False(page.ErrorOccurred);
        }

        [Fact]
        public async Task Login_WithoutProfileEmailSendsNoLicenceCode()
        {
            // An empty profile email must replace the licence code with an empty string in the
            // request.
            var setup = new LoginSetup { Email = "" };
            setup.Respond(new IdentityResponse(true, new IdTokenInfo()));

            await setup.Create(false).Signup();

            await setup.Identity.Received(1).InteractiveTokenRequest(Arg.Any<Action<IdentityErrorInfo>>(), "en", "", Arg.Any<int>());
            // With an empty token the page still moves on, but with false.
            Assert.Equal(new[] { false }, setup.Next);
        }

        [Fact]
        public async Task Login_ErrorShowsMessageWithCorrelationAndMsalCodesAndStays()
        {
            var setup = new LoginSetup();
            setup.Respond(new IdentityResponse(false, null),
                new IdentityErrorInfo { ActivationResponseCode = IdentityResponseCode.C511, CorrelationId = "corr", MsalErrorCode = "msal" });
            var page = setup.Create(false);

            await page.Signup();

            // The message joins the localized text, the correlation id and the error code with new
            // lines; this response code also sets the incorrect-profile flag.
            Assert.Equal(string.Join(Environment.NewLine, Localize.WIZARD_IDENTITY_INCORRECT_ACTIVATION_PROFILE, "corr", "msal"), page.ErrorMessage);
            Assert.True(page.ErrorOccurred);
            Assert.True(page.IncorrectActivationProfileError);
            // On error nothing moves on, and the signup is reported as rejected.
            Assert.Empty(setup.Next);
            setup.Reporter.Received(1).TrackSignupRejected();
        }

        [Fact]
        public async Task Login_CompanyAccountWithoutCompanyKeyShowsRetry()
        {
            var setup = new LoginSetup();
            setup.Respond(new IdentityResponse(true, new IdTokenInfo { ProfileId = "p1" }));
            // Created as a company page, which shows the background image until an error appears.
            var page = setup.Create(true);
            Assert.True(page.ShowBackgroundImage);

            // A company sign-in whose token has no company key is treated as not allowed: the page
            // offers a retry, hides the background image and neither moves on nor hands on the
            // token.
            await page.Signup();

            Assert.Equal(Localize.USER_IS_NOT_WHITELISTED_ERROR_MESSAGE, page.ErrorMessage);
            Assert.True(page.ShowRetryButton);
            Assert.False(page.ShowBackgroundImage);
            Assert.Empty(setup.Next);
            Assert.Empty(setup.Tokens);
        }

        [Fact]
        public void Login_DeactivateClearsErrorAndShutsDown()
        {
            var setup = new LoginSetup();
            var page = setup.Create(false);
            // Seeds an error state so the test can check that deactivation clears it.
            page.ErrorMessage = "error";
            page.IncorrectActivationProfileError = true;

            page.DeactivateCommand.Execute(null);

            // The deactivate command calls the shutdown delegate once and resets both the message
            // and the flag.
            Assert.Equal(1, setup.Deactivated);
            Assert.False(page.ErrorOccurred);
            Assert.False(page.IncorrectActivationProfileError);
        }

        [Fact]
        public void SplashScreen_ShowsBrandTitleAndLoadingState()
        {
            // The brand delegate captures a local so a later reload can be seen to read it again.
            string brand = "Express";
            var splash = new SplashScreenViewModel(() => brand, () => "Photo Editor");
            var changed = new List<string?>();
            splash.PropertyChanged += (s, e) => changed.Add(e.PropertyName);

            // The title comes back in upper case, and a new splash starts in the loading state
            // with the collection-loading message.
            Assert.Equal("PHOTO EDITOR", splash.Title);
            Assert.True(splash.IsLoading);
            Assert.Equal(Localize.LOADING_COLLECTION, splash.LoadingMessage);

            brand = "Pro";
            // Reloading the licence labels ends the loading state, rereads the brand and notifies
            // Variant.
            splash.ReloadLicenseDependentInfoLabels();
            Assert.False(splash.IsLoading);
            Assert.Equal("Pro", splash.Variant);
            Assert.Contains(nameof(SplashScreenViewModel.Variant), changed);

            // A new loading message puts the splash back into the loading state.
            splash.UpdateLoadingMessage("Loading images");
            Assert.True(splash.IsLoading);
            Assert.Equal("Loading images", splash.LoadingMessage);
        }

        [Fact]
        public void TourStep_DataKeepsLinksAndDefaults()
        {
            // Only the id, type and next link are set; every other value must come from defaults.
            ITourStep step = new FlexibleTourStep
            {
                Id = "first",
                StepType = FlexibleTourStepType.Card,
                Next = new FlexibleTourStepLink { StepId = "second", Text = "Next" },
            };

            Assert.Equal("second", step.Next?.StepId);
            Assert.Null(step.Prev);
            // Unset fields default to a width of 240, an empty auto-advance string and an empty,
            // non-null download list, while Prev stays null.
            Assert.Equal(240, step.Width);
            Assert.Equal("", step.AutoAdvance);
            Assert.Empty(((FlexibleTourStep)step).ResourceDownloadUrls!);
        }
    }
}
