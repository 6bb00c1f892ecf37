/*
 * Runs a warning screen in the money-transfer flow. On start it logs a screen-load event, then
 * loads loyalty details, the cached user profile and the beneficiary list into fields. Continue is
 * enabled unless loading the profile or the beneficiaries throws. On Continue it reads the
 * beneficiary passed through navigation and hands the loaded data to the shared money-transfer
 * helpers, either to go on with that beneficiary or to add a new one. Both steps hold the busy
 * counter while they run, and Continue relies on StartAsync having filled the fields first.
 */
using BelteZo.Base.Commands;
using BelteZo.Base.Utilities;
using BelteZo.Base.ViewModels;
using BelteZo.Base.ViewServices.Navigation;
using BelteZo.Core.Helpers.MoneyTransfer;
using BelteZo.Core.Services.MoneyTransfer;
using BelteZo.Core.Services.Users;
using BelteZo.Models;
using BelteZo.Models.Api;
using BelteZo.Models.MoneyTransfer;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;


namespace BelteZo.Core.Modules.MoneyTransfer
{
    public class MoneyTransferFraudWarningViewModel : ViewModelBase
    {
        private readonly IMoneyTransferService _moneyTransferService;
        private readonly IUsersService _usersService;
        /// <summary>
        /// Filled by StartAsync and read by Continue; it stays null if the loyalty call fails,
        /// because GetLoyaltyDetailsAsync catches that error itself.
        /// </summary>
        private MoneyTransferLoyaltyDetails _loyaltyDetails;
        private UserProfile _userProfile;
        private IReadOnlyList<MoneyTransferBeneficiary> _beneficiaries;

        private string _pageUrl;
        public string PageUrl
        {
            get => _pageUrl;
            private set => Set(ref _pageUrl, value, false);
        }

        public override string NavigationKey => "MoneyTransferFraudWarning";


        public MoneyTransferFraudWarningViewModel(
            ITaskManagerFactory taskManagerFactory,
            INavigationService navigationService,
            IUsersService usersService,
            IMoneyTransferService moneyTransferService) :
            base(taskManagerFactory, navigationService)
        {
            _usersService = usersService;
            _moneyTransferService = moneyTransferService;
        }

        protected override async Task StartAsync(CancellationToken cancellationToken)
        {
            try
            {
                // Paired with the decrement in finally so the busy state clears even when a load
                // throws; GetLoyaltyDetailsAsync nests its own increment and decrement inside this
                // pair.
                IncrementBusyCounter();

                var properties = new Dictionary<string, string>()
                {
                    {"ScreenName", NavigationKey},
                    {"Screen Title", string.IsNullOrWhiteSpace(Title) ? NavigationKey : Title},
                };

                EventTracker?.Log("v3_mt_screen_load", properties);

                await base.StartAsync(cancellationToken);

                // Loyalty errors are caught inside this call and never reach the catch below, so a
                // loyalty failure alone still leaves Continue enabled.
                await GetLoyaltyDetailsAsync(cancellationToken);

                _userProfile = await _usersService.GetUserProfileFromCacheAsync(cancellationToken);

                _beneficiaries = await _moneyTransferService.GetMoneyTransferBeneficiariesAsync(cancellationToken, null);

                // Reached only when the profile and beneficiary loads both completed without
                // throwing.
                CanContinue = true;
            }
            catch (Exception ex)
            {
                await EventTracker.ErrorAsync(ex, null);

                CanContinue = false;
            }
            finally
            {
                DecrementBusyCounter();
            }
        }

        protected override async Task ExecuteContinueCommandAsync(CancellationToken cancellationToken)
        {
            var errorMessage = string.Empty;

            try
            {
                IncrementBusyCounter();

                // A beneficiary passed in by the previous screen takes the select path; with none,
                // the flow goes to adding a beneficiary.
                var selectedBeneficiary = NavigationService.GetParameter<MoneyTransferBeneficiary>("SelectedBeneficiary");

                if (selectedBeneficiary != null)
                {
                    await MoneyTransferHelpers.ExecuteSelectBeneficiaryCommandAsync(
                                    _userProfile,
                                    selectedBeneficiary,
                                    _loyaltyDetails,
                                    _beneficiaries,
                                    cancellationToken);
                }
                else
                {
                    await MoneyTransferHelpers.ExecuteAddBeneficiaryCommandAsync(
                                    _userProfile,
                                    _beneficiaries,
                                    cancellationToken);
                }
            }
            catch (Exception ex)
            {
                // Kept for the finally block, where a non-empty message marks the attempt as
                // "fail" and an empty one as "success".
                errorMessage = ex.Message;
                await EventTracker?.ErrorAsync(ex, null);
            }
            finally
            {
                DecrementBusyCounter();

                var status = string.IsNullOrWhiteSpace(errorMessage) ? "success" : "fail";

                var properties = new Dictionary<string, string>()
                {
                    {"ScreenName", NavigationKey},
                    {"Screen Title", string.IsNullOrWhiteSpace(Title) ? NavigationKey : Title},
                    {"Error Message", errorMessage ?? string.Empty},
                    {"Status", status ?? string.Empty}
                };

                // Logged on every attempt, successful or not, after the busy counter has been
                // released.
                EventTracker?.Log("v3_mt_continue_button_submit", properties);
            }
        }

        /// <summary>
        /// Catches and logs its own exceptions so that StartAsync goes on loading the profile and
        /// beneficiaries; on failure the field keeps its earlier value, which is null on first
        /// load.
        /// </summary>
        private async Task GetLoyaltyDetailsAsync(CancellationToken cancellationToken)
        {
            try
            {
                IncrementBusyCounter();

                _loyaltyDetails = await _moneyTransferService.GetMoneyTransferLoyaltyDetailsAsync(false, cancellationToken);
            }
            catch (Exception ex)
            {
                await EventTracker?.ErrorAsync(ex, null);
            }
            finally
            {
                DecrementBusyCounter();
            }
        }
    }
}
