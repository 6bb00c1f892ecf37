/*
 * Shows the result of a salary-advance eligibility check, which arrives as a navigation parameter
 * stored under this screen's key. Continue branches on that result. Eligible users go to a
 * loan-status step, users with response code ERSAMSA20 go to the Dashboard, and everyone else goes
 * to the requirements screen. In the loan-status step, first-time or ethical-lending users are
 * sent to the video, or to language selection when no video language is stored, while other
 * eligible users go straight to the amount screen. Every destination replaces the navigation root.
 */
using System.Threading;
using System.Threading.Tasks;
using BelteZo.Base.Commands;
using BelteZo.Base.Services.Essentials;
using BelteZo.Base.Services.Helpers;
using BelteZo.Base.Utilities;
using BelteZo.Base.ViewModels;
using BelteZo.Base.ViewServices.Navigation;
using BelteZo.Localization;
using BelteZo.Models;
using BelteZo.Models.SalaryAdvance;

namespace BelteZo.Core.Modules.SalaryAdvance
{
    public class SalaryAdvanceEligibilityCheckResultViewModel : ViewModelBase
    {
        private SalaryAdvanceEligibilityResponse _eligibility;
        private ISecureStorage _secureStorage;

        public SalaryAdvanceEligibilityResponse Eligibility
        {
            get => _eligibility;
            private set => Set(ref _eligibility, value);
        }

        public override string NavigationKey => "SalaryAdvanceEligibilityCheckResult";

        protected override string GetTitle()
        {
            return LocalizationHelpers.GetString("SalaryAdvance_SalaryAdvance");
        }

        public IAsyncCommand ChangeLanguageAsyncCommand { get; private set; }

        public SalaryAdvanceEligibilityCheckResultViewModel(
            ITaskManagerFactory taskManagerFactory,
            INavigationService navigationService,
            ISecureStorage secureStorage)
            : base(taskManagerFactory, navigationService)
        {
            _secureStorage = secureStorage;
        }

        protected override async Task StartAsync(CancellationToken cancellationToken)
        {
            await base.StartAsync(cancellationToken);

            // May be null if no parameter was stored; Continue handles that case by falling
            // through to the requirements screen.
            Eligibility = NavigationService.GetParameter<SalaryAdvanceEligibilityResponse>(NavigationKey);
            // Created here rather than in the constructor, so the command is null until StartAsync
            // has run.
            ChangeLanguageAsyncCommand = Command.Async(ExecuteChangeLanguageCommandAsync);

            // Continue is enabled whatever the outcome, since every outcome, including a null
            // result, has a destination.
            CanContinue = true;
        }

        private Task ExecuteChangeLanguageCommandAsync()
        {
            // "AppLanguage" tells the selection screen to change the app language; the video
            // branch below passes "VideoLanguage" instead.
            NavigationService.AddParameter("SelectLanguage", "AppLanguage");
            return NavigateToAsync(
                "SelectLanguage",
                NavigationLink.Root);
        }

        protected override Task ExecuteGoBackCommandAsync()
        {
            return NavigateToAsync(
                "Dashboard",
                NavigationLink.Root);
        }

        protected override async Task ExecuteContinueCommandAsync(CancellationToken cancellationToken)
        {
            // user is eligible for loan
            if (_eligibility?.IsUserEligible == true)
            {
                // advance answer: got money
                EventTracker.Log("SA_getmoney");

                await CheckUserLoanStatusAndNavigateNextAsync();
            }
            // returning user and reached the monthly limit
            else if (_eligibility != null &&
                     StringsHelpers.EqualsCI(_eligibility.ResponseCode, "ERSAMSA20"))
            {
                // The code is compared without regard to case, and a null eligibility skips this
                // test.
                await NavigateToAsync(
                    "Dashboard",
                    NavigationLink.Root);
            }
            // user don't have enough funds or don't meet the criteria to get loan
            // go to eligibility requirements info screen
            else
            {
                // advance answer: when loan
                EventTracker.Log("SA_whenloan");

                // Also reached when eligibility is null or IsUserEligible is false or null.
                await NavigateToAsync(
                    "SalaryAdvanceRequirements",
                    NavigationLink.Root);
            }
        }

        private async Task CheckUserLoanStatusAndNavigateNextAsync()
        {
            // Without a result there is nothing to hand on, so Continue ends without navigating.
            if (Eligibility == null)
            {
                return;
            }

            // Handed on under "EligibilityCheckResult" before any branch, so whichever screen
            // comes next can read it.
            NavigationService.AddParameter("EligibilityCheckResult", _eligibility);

            // first time user or don't have active loan
            // navigate to video screen before showing loan amount
            if (Eligibility.IsFirstTimeUser || Eligibility.IsEligibleForEthicalLending)
            {
                // An empty or whitespace value means no video language has been stored yet.
                var lang = await _secureStorage.GetAsync("VideoLanguage");
                if (string.IsNullOrWhiteSpace(lang))
                {
                    LocalizationHelpers.CurrentVideoCulture = lang;
                    // The selection screen is opened in video-language mode, ahead of showing the
                    // video.
                    NavigationService.AddParameter("SelectLanguage", "VideoLanguage");
                    await NavigateToAsync(
                        "SelectLanguage",
                        NavigationLink.Root);
                }
                else
                {
                    // A video language is already stored, so the language step is skipped.
                    await NavigateToAsync(
                        "SalaryAdvanceVideo",
                        NavigationLink.Root);
                }
            }
            // older loan users or don't have loans history
            else
            {
                // Users outside both flags skip the video and go straight to choosing an amount.
                await NavigateToAsync(
                    "SalaryAdvanceAmount",
                    NavigationLink.Root);
            }
        }
    }
}
