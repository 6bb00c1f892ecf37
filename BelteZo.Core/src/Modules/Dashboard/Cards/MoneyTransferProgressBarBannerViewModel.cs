/*
 * Drives a dashboard banner that walks the user through money-transfer setup and lets them go on
 * with one tap. On start it loads the cached profile, then the beneficiary list, then the transfer
 * corridors, keeping the last beneficiary and the corridor that matches the user's nationality.
 * The send command picks a path from the profile's RMT status and those loaded values: the
 * Emirates ID scan, method selection for the user's own country, or the send screen prefilled with
 * a smart default for the recent beneficiary. Navigation parameters go on shared services before
 * each navigation, and each run of the command ends with an analytics event.
 */
using BelteZo.Base.Commands;
using BelteZo.Base.Services;
using BelteZo.Base.Services.Helpers;
using BelteZo.Base.Utilities;
using BelteZo.Base.ViewModels;
using BelteZo.Base.ViewServices.Navigation;
using BelteZo.Core.Helpers.MoneyTransfer;
using BelteZo.Core.Services.MoneyTransfer;
using BelteZo.Core.Services.Users;
using BelteZo.Models;
using BelteZo.Models.Api;
using BelteZo.Models.Consts;
using BelteZo.Models.KYC;
using BelteZo.Models.MoneyTransfer;
using BelteZo.Models.Navigation;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Threading;

namespace BelteZo.Core.Modules.Dashboard.Cards
{
    public class MoneyTransferProgressBarBannerViewModel : ViewModelBase
    {
        private readonly IUsersService _usersService;
        private readonly IMoneyTransferService _moneyTransferService;
        private UserProfile _userProfile;
        /// <summary>
        /// Corridors from the money-transfer service; the send path searches them by two-letter
        /// code and the loader by three-letter code.
        /// </summary>
        private IReadOnlyList<Corridor> _countriesList;
        private Corridor _userCountry;
        /// <summary>
        /// The last entry of the beneficiary list, or null when the list is empty or failed to
        /// load.
        /// </summary>
        private MoneyTransferBeneficiary _recentBeneficiary;

        public IAsyncCommand SendMoneyAsyncCommand { get; }
        public IAsyncCommand CloseButtonAsyncCommand { get; }

        public UserProfile UserProfile
        {
            get => _userProfile;
            private set => Set(ref _userProfile, value);
        }
        public IReadOnlyList<Corridor> CountriesList
        {
            get => _countriesList;
            private set => Set(ref _countriesList, value);
        }
        public Corridor UserCountry
        {
            get => _userCountry;
            private set => Set(ref _userCountry, value);
        }
        public MoneyTransferBeneficiary RecentBeneficiary
        {
            get => _recentBeneficiary;
            private set => Set(ref _recentBeneficiary, value);
        }
        /// <summary>
        /// True if either the profile flag is set or a beneficiary was loaded; for example, a false
        /// profile flag with one loaded beneficiary still gives true, and a null profile with no
        /// beneficiary gives false.
        /// </summary>
        public bool UserHasMoneyTransferBeneficiary => (_userProfile?.HasMoneyTransferBeneficiary ?? false) || RecentBeneficiary != null;

        public MoneyTransferProgressBarBannerViewModel(
            ITaskManagerFactory taskManagerFactory, 
            IUsersService usersService,
            IMoneyTransferService moneyTransferService,
            INavigationService navigationService) 
            : base(taskManagerFactory, navigationService)
        {
            _usersService = usersService;
            _moneyTransferService = moneyTransferService;

            SendMoneyAsyncCommand = Command.Async(
                ExecuteSendMoneyCommandAsync,
                DefaultCanExecuteAsync);
            CloseButtonAsyncCommand = Command.Async(
                ExecuteCloseButtonCommandAsync,
                DefaultCanExecuteAsync);
        }

        /// <summary>
        /// Also sent as the ScreenName value in the continue-button analytics event.
        /// </summary>
        public override string NavigationKey => "DashboardCardsMoneyTransfer";

        protected override async Task StartAsync(CancellationToken cancellationToken)
        {
            // The base start runs first, so the data loading below begins only after it completes.
            await base.StartAsync(cancellationToken);

            await GetUserProfileAsync(cancellationToken);
        }

        /// <summary>
        /// Loads the profile only once, reusing it on later starts, then the beneficiaries and
        /// corridors in that order; the corridor lookup reads the profile's nationality, so the
        /// profile must be set first.
        /// </summary>
        private async Task GetUserProfileAsync(CancellationToken cancellationToken)
        {
            try
            {
                if (_userProfile == null)
                {
                    _userProfile = await _usersService.GetUserProfileFromCacheAsync(cancellationToken);
                }
                await GetBeneficiaryListAsync(cancellationToken);
                await GetCountryListAsync(cancellationToken);
            }
            catch (Exception ex)
            {
                await EventTracker?.ErrorAsync(ex);
            }
            finally
            {
                // The loaders write the backing fields directly rather than through the setters,
                // so change notice is raised here, in finally, so bindings refresh even when a
                // load fails.
                RaisePropertyChanged(nameof(UserProfile));
            }
        }

        /// <summary>
        /// The parameterless command handler hands the cancellation-aware overload to the task
        /// manager, which supplies the token.
        /// </summary>
        private async Task ExecuteSendMoneyCommandAsync() =>
            await TaskManager.ExecuteWithCancellationToken(
                ExecuteSendMoneyCommandAsync);

        /// <summary>
        /// Only clears the shared navigation flag; it navigates nowhere and leaves the loaded data
        /// untouched.
        /// </summary>
        private Task ExecuteCloseButtonCommandAsync()
        {
            // Close Progress Bar Banner
            NavigationServiceParameters.IsProgressBarExperimentLogin = false;

            return Task.CompletedTask;
        }

        private async Task ExecuteSendMoneyCommandAsync(CancellationToken cancellationToken)
        {
            var errorMessage = string.Empty;
            var swlAnalyticsParameters = new Dictionary<string, string>();

            try
            {
                // A busy view model ends the run at once; the finally block still logs the
                // continue event, with status success.
                if (IsBusy)
                    return;

                // If the profile is missing, then the user will go to the Id document scanning screen...
                if (UserProfile.RmtProfileStatus.Equals("Missing") &&
                    UserHasMoneyTransferBeneficiary.Equals(false))
                {
                    // Together with the next branch, a Missing status leads to the Emirates ID
                    // upload whether or not the user has a beneficiary.
                    swlAnalyticsParameters.Add("CTA", "Add Emirates ID");
                    await UploadEmiratesIDAsync();
                }
                else if (UserProfile.RmtProfileStatus.Equals("Missing") &&
                    UserHasMoneyTransferBeneficiary)
                {
                    swlAnalyticsParameters.Add("CTA", "Add Emirates ID");
                    await UploadEmiratesIDAsync();
                }
                else if (UserProfile.RmtProfileStatus.Equals("Created") &&
                    RecentBeneficiary == null)
                {
                    // Without a nationality or a matched country this path stops quietly, skipping
                    // the dashboard_progress log below.
                    if (string.IsNullOrWhiteSpace(_userProfile?.Nationality) || UserCountry == null)
                        return;

                    swlAnalyticsParameters.Add("CTA", "Enter Transfer Details");

                    // The parameter is added before navigating so the method-selection screen can
                    // read the user's country.
                    NavigationService.AddParameter("SelectedCountry", UserCountry);
                    await NavigateToAsync("MoneyTransferSelectMethod", NavigationLink.Simple);
                }
                else if (UserProfile.RmtProfileStatus.Equals("Created") &&
                    RecentBeneficiary != null)
                {
                    Corridor recentCorridor = null;

                    swlAnalyticsParameters.Add("CTA", "Send Money For FREE");

                    if (RecentBeneficiary != null &&
                        !string.IsNullOrWhiteSpace(RecentBeneficiary.CountryCode2) &&
                        CountriesList.Any())
                    {
                        // First returns null when no corridor matches the beneficiary's two-letter
                        // code; a null SelectedCountry is then passed on, the rate below falls back
                        // to zero and the flow still goes on to the send screen.
                        recentCorridor = CountriesList.First(c => StringsHelpers.EqualsCI(c.Code2, RecentBeneficiary.CountryCode2));
                        NavigationService.AddParameter("SelectedCountry", recentCorridor);
                    }

                    // Added before the network calls below, so it is already queued when the send
                    // screen opens.
                    NavigationService.AddParameter("SelectedBeneficiary", RecentBeneficiary);

                    // Loyalty status and the card balance feed the smart-default request; both are
                    // fetched with the false flag each tap.
                    var loyaltyModel = await _moneyTransferService.GetMoneyTransferLoyaltyDetailsAsync(false, cancellationToken);
                    var accountBalance = await _usersService.GetCardBalanceDetailsAsync(false, cancellationToken);

                    // HasMoneyTransferTransactions is true only for a positive count; a count of 0
                    // or a null profile gives false.
                    var request = new MoneyTransferSmartDefaultRequest
                    {
                        BeneficiaryId = RecentBeneficiary.Id,
                        UserBalance = accountBalance.BalanceAmount,
                        HasMoneyTransferTransactions = (_userProfile?.MoneyTransferTransactionsCount ?? 0) > 0,
                        IsLoyalty = loyaltyModel.IsLoyalty
                    };

                    // The service returns a suggested transfer for the beneficiary, which the
                    // helper then combines with the corridor's rate for the beneficiary's transfer
                    // method.
                    var smartDefault = await _moneyTransferService.GetSmartDefaultAsync(request, cancellationToken);
                    // The rate falls back to zero when there is no corridor or no rate, and also
                    // when First returns null because the corridor has no method matching the
                    // beneficiary's transfer method.
                    var xRate = recentCorridor?.MoneyTransferMethods?.First(x=> x.MoneyTransferMethodType.EqualsCI(RecentBeneficiary?.TransferMethod))?.Rate ?? decimal.Zero;

                    MoneyTransferHelpers.UpdateBeneficiarySmartDefault(smartDefault, xRate);

                    // Navigation happens only after the smart default is updated, so the send
                    // screen opens with it already in place.
                    await NavigateToAsync("MoneyTransferRateSendMoney", NavigationLink.Simple);
                    recentCorridor = null;
                    loyaltyModel = null;
                }

                // End Track Event
                EventTracker?.Log("dashboard_progress", swlAnalyticsParameters);
            }
            catch (Exception ex)
            {
                // Any exception above, including from navigation or the service calls, is caught
                // here so the command never faults and the status becomes fail.
                errorMessage = ex.Message;

                await EventTracker?.ErrorAsync(ex);
            }
            finally
            {
                // SWL
                var screenStatus = string.IsNullOrWhiteSpace(errorMessage) ? "success" : "fail";
                // These keys are added to the same dictionary as CTA, so the final event carries
                // the action taken together with the outcome.
                swlAnalyticsParameters.Add("ScreenName", NavigationKey);
                swlAnalyticsParameters.Add("Error Message", errorMessage ?? string.Empty);
                swlAnalyticsParameters.Add("Status", screenStatus ?? string.Empty);

                EventTracker?.Log("v3_mt_continue_button_submit", swlAnalyticsParameters);
            }
        }

        /// <summary>
        /// Picks the last item of the list as the recent beneficiary; with three beneficiaries that
        /// is index 2. An empty list leaves the field unchanged.
        /// </summary>
        private async Task GetBeneficiaryListAsync(CancellationToken cancellationToken)
        {
            try
            {
                var beneficiaryList = await _moneyTransferService
                    .GetMoneyTransferBeneficiariesAsync(cancellationToken);
                if (beneficiaryList.Any())
                {
                    _recentBeneficiary = beneficiaryList[beneficiaryList.Count - 1];
                }
            }
            catch (Exception ex)
            {
                await EventTracker?.ErrorAsync(ex);
            }
            finally
            {
                RaisePropertyChanged(nameof(RecentBeneficiary));
            }
        }

        /// <summary>
        /// Stores the corridors and then the one whose three-letter code equals the profile
        /// nationality; both change notices fire in finally even after an error.
        /// </summary>
        private async Task GetCountryListAsync(CancellationToken cancellationToken)
        {
            try
            {
                _countriesList = await _moneyTransferService.GetMoneyTransferCorridorsAsync(cancellationToken);
                // Nationality is matched against three-letter corridor codes. When there is no
                // match, First returns null, so UserCountry becomes null without an error and the
                // "Enter Transfer Details" action then opens nothing.
                _userCountry = _countriesList.First(c => c.Code3 == _userProfile?.Nationality);
            }
            catch (Exception ex)
            {
                await EventTracker?.ErrorAsync(ex);
            }
            finally
            {
                RaisePropertyChanged(nameof(CountriesList));
                RaisePropertyChanged(nameof(UserCountry));
            }
        }

        /// <summary>
        /// Sets the identity-flow parameters on the shared navigation state before navigating, so
        /// the scan screens see a new Emirates ID upload, return to Dashboard on finish, have no
        /// cancel destination and disallow passports.
        /// </summary>
        private async Task UploadEmiratesIDAsync()
        {
            NavigationServiceParameters.KYC.IdentificationUpdateMode = IdentificationUpdateMode.New;
            NavigationServiceParameters.KYC.FinishDestinationKey = "Dashboard";
            NavigationServiceParameters.KYC.CancelDestinationKey = null;
            NavigationServiceParameters.WizardFlow = "UpdateEmiratesId";
            NavigationServiceParameters.KYC.IdentificationDocumentType = IdentificationDocumentType.EmiratesId;
            NavigationServiceParameters.KYC.AllowPassport = false;
            // Marks the money-transfer state as coming from the progress-bar experiment before the
            // ID front photo screen opens.
            NavigationServiceParameters.MoneyTransfer.IsProgressBarExperiment = true;

            await NavigateToAsync("IdPhotoFront", NavigationLink.Simple);
        }
    }
}
