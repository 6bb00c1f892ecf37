/*
 * Drives a donation-amount screen: on start it reads remote configuration to decide whether preset
 * amounts are offered and what the default and preselected amounts are, then loads the presets and
 * marks one as selected. The update and select commands keep `DonationAmount`,
 * `_selectedDonationAmount` and each preset's `State` in step, so exactly one matching preset
 * shows as selected. Continue validates the amount, asks for confirmation, posts the donation and
 * navigates to the payment status page. The confirm and cancel paths both log a final status event
 * and release the busy counter.
 */
using System;
using System.Collections.Generic;
using BelteZo.Base;
using BelteZo.Base.Commands;
using BelteZo.Base.Services.Helpers;
using BelteZo.Base.Utilities;
using BelteZo.Base.ViewModels;
using BelteZo.Base.ViewServices;
using BelteZo.Base.ViewServices.Navigation;
using BelteZo.Core.Services.Donations;
using BelteZo.Core.Services.Users;
using BelteZo.Localization;
using BelteZo.Models;
using BelteZo.Models.Consts;
using BelteZo.Models.Donations;
using BelteZo.Base.Services.Essentials;
using System.Threading;
using System.Threading.Tasks;

namespace BelteZo.Core.Modules.Donations
{
    public class EnterDonationAmountViewModel : ViewModelBase
    {
        private readonly IDialogService _dialogService;
        private readonly IDonationsService _donationsService;
        private readonly IRemoteConfigurationService _remoteConfigurationService;
        private readonly IUsersService _usersService;
        /// <summary>
        /// Fallback used when the remote default is empty or whitespace. For example, a remote
        /// value of "" parses "10" and sets `DonationAmount` to 10. A non-numeric remote value
        /// fails `TryParse` and leaves `DonationAmount` unchanged.
        /// </summary>
        private int _defaultDonationAmount = 10;

        public EnterDonationAmountViewModel(ITaskManagerFactory taskManagerFactory, INavigationService navigationService, IDialogService dialogService, IDonationsService donationsService, IRemoteConfigurationService remoteConfigurationService, IUsersService usersService) : base(taskManagerFactory, navigationService)
        {
            _dialogService = dialogService;
            _donationsService = donationsService;
            _usersService = usersService;
            _remoteConfigurationService = remoteConfigurationService;
            UpdateDonationAmountCommandAsync = Command<decimal>.Async(UpdateDonationAmountAsync);
            SelectDonationAmountAsyncCommand = Command<DonationAmount>.Async(ExecuteSelectDonationAmountCommandAsync);
        }

        public override string NavigationKey => "DonationAmount";

        /// <summary>
        /// Single source of truth for the amount to donate. It is written by start-up, the update
        /// command and preset selection, and checked against the (0, 1000] range on continue.
        /// </summary>
        public decimal DonationAmount { get; private set; }
        public IAsyncCommand<decimal> UpdateDonationAmountCommandAsync { get; set; }
        /// <summary>
        /// The preset object last chosen. It is cleared at the start of each selection and set
        /// again only when a preset with the requested amount is found.
        /// </summary>
        private DonationAmount? _selectedDonationAmount = null;
        public bool IsDonationAmountSelectionEnabled { get; private set; }
        private IReadOnlyList<DonationAmount>? _donationAmounts = null;
        public IReadOnlyList<DonationAmount>? DonationAmounts
        {
            get => _donationAmounts;
            private set => Set(ref _donationAmounts, value);
        }
        public IAsyncCommand<DonationAmount> SelectDonationAmountAsyncCommand { get; }
        protected override string GetTitle() => NavigationServiceParameters.Donations.DonationCampaign.Title ?? string.Empty;

        protected override async Task StartAsync(CancellationToken cancellationToken)
        {
            await base.StartAsync(cancellationToken);

            CanContinue = true;

            var key = FirebaseRemoteConfiguration.GetKey("enable_donation_amounts", true);
            // `false` is passed as the fallback argument. When the flag resolves to false, no
            // presets are loaded, `DonationAmounts` stays null, and the update command only sets
            // the amount.
            IsDonationAmountSelectionEnabled = await _remoteConfigurationService.GetBooleanAsync(key, false);
            RaisePropertyChanged(nameof(IsDonationAmountSelectionEnabled));

            key = FirebaseRemoteConfiguration.GetKey("donation_default_amount", true);
            var defaultDonationAmountValue = await _remoteConfigurationService?.GetStringAsync(key);
            if (decimal.TryParse(string.IsNullOrWhiteSpace(defaultDonationAmountValue) ? _defaultDonationAmount.ToString() : defaultDonationAmountValue!, out var number))
            {
                DonationAmount = number;
                RaisePropertyChanged(nameof(DonationAmount));
            }

            // Presets are fetched only when selection is enabled. An empty or null result leaves
            // the list and the selection untouched.
            if (IsDonationAmountSelectionEnabled)
            {
                var donationAmounts = await _donationsService.GetDonationAmounts(cancellationToken);

                if (donationAmounts?.Amounts?.Any() ?? false)
                {
                    // Every preset starts as `Available`, so only the preselected one below ends
                    // up `Selected`.
                    foreach (var amount in donationAmounts.Amounts)
                    {
                        amount.State = MobileRechargeCreditState.Available;
                    }

                    key = FirebaseRemoteConfiguration.GetKey("pre_selected_donations_amount", true);
                    var preSelectedDonationAmountValue = await _remoteConfigurationService?.GetStringAsync(key);
                    // 20 is the preselected amount unless the remote value parses as an int. For
                    // example, "50" gives 50, while "abc" or whitespace keeps 20.
                    int preSelectedDonationAmount = 20;
                    if (!string.IsNullOrWhiteSpace(preSelectedDonationAmountValue))
                    {
                        if (int.TryParse(preSelectedDonationAmountValue, out var amount))
                        {
                            preSelectedDonationAmount = amount;
                        }
                    }

                    // Matches a preset whose `Amount` equals the preselected integer.
                    var donationAmountToSelect = donationAmounts?.Amounts?.First(item => item.Amount == preSelectedDonationAmount);
                    if (donationAmountToSelect is not null)
                    {
                        donationAmountToSelect.State = MobileRechargeCreditState.Selected;
                        _selectedDonationAmount = donationAmountToSelect;
                        DonationAmount = donationAmountToSelect.Amount;

                        // The selected state and `DonationAmount` were already set just above.
                        // These calls run the same paths a user tap would.
                        await ExecuteSelectDonationAmountCommandAsync(donationAmountToSelect);
                        await UpdateDonationAmountAsync(donationAmountToSelect.Amount);
                        RaisePropertyChanged(nameof(DonationAmount));
                    }

                    // The list is published after its states are set, so the view receives it with
                    // the preselection already marked.
                    DonationAmounts = donationAmounts?.Amounts;
                    RaisePropertyChanged(nameof(DonationAmounts));
                }
            }
        }

        protected override async Task ExecuteContinueCommandAsync(CancellationToken cancellationToken)
        {
            // Validation happens before any dialog or busy state. For example, 0 shows the
            // zero-amount message, 1500 shows the limit message, and exactly 1000 passes.
            if (DonationAmount <= 0)
            {
                await _dialogService.ShowErrorAsync(LocalizationHelpers.GetString("Donations_Amount_Validation_Message_Zero_Amount"), cancellationToken);
                return;
            }

            if (DonationAmount > 1000)
            {
                await _dialogService.ShowErrorAsync(LocalizationHelpers.GetString("Donations_Amount_Validation_Message_LimitReached"), cancellationToken);
                return;
            }

            EventTracker?.Log("donate_button_click");

            // Cleared up front so the cancel path, which navigates without setting a response,
            // leaves no earlier response behind.
            NavigationServiceParameters.ILOE.PaymentResponse = null;
            var isDonationSuccessful = false;

            try
            {
                IncrementBusyCounter();

                var cancelText = LocalizationHelpers.GetString("CTA_No_Cancel");
                var title = LocalizationHelpers.GetString("Donation_Confirmation_Title");
                var description = string.Format(LocalizationHelpers.GetString("Donation_Confirmation_Subtitle"), DonationAmount);
                var confirmText = string.Format(LocalizationHelpers.GetString("Donation_Confirmation_Yes"), DonationAmount);
                // `CancellationToken.None` keeps the confirmation dialog from being cancelled by
                // the command's token. `DialogResponse.Ok` leads to posting, and any other
                // response opens the cancel-confirmation dialog.
                var action = await _dialogService.ShowAsync(title, description, cancelText, confirmText, false, CancellationToken.None);
                if (action == DialogResponse.Ok)
                {
                    var me = await _usersService.GetUserProfileFromCacheAsync(cancellationToken);
                    // The user's name comes from the cached profile. If that profile is null, the
                    // name value is null.
                    var eventParameters = new Dictionary<string, string>
                    {
                        { "transaction_datetime", DateTime.Now.ToString() },
                        { "first_and_last_name", me?.GetFullName() },
                        { "amount", DonationAmount.ToString() },
                    };
                    EventTracker.Log("donation_popup_confirmation", eventParameters);

                    var request = new DonationRequest
                    {
                        Amount = DonationAmount,
                        CampaignId = NavigationServiceParameters.Donations.DonationCampaign.CampaignId
                    };
                    var response = await _donationsService.PostDonationAsync(request, cancellationToken);
                    // Success requires a non-null response whose `Status` matches "Success"
                    // through `EqualsCI`. Any other outcome reaches the status page as
                    // unsuccessful.
                    isDonationSuccessful = response != null && response.Status.EqualsCI("Success");

                    // The flow name and response are stored on the shared navigation parameters
                    // before navigating, for the status page to read.
                    NavigationServiceParameters.WizardFlow = "Donations";
                    NavigationServiceParameters.ILOE.PaymentResponse = response;

                    await NavigateToAsync("ILOEPaymentStatus", NavigationLink.Simple);
                }
                else
                {
                    var tittle = LocalizationHelpers.GetString("Cancel_Donation_Title");
                    var subtitle = LocalizationHelpers.GetString("Cancel_Donation_Subtitle");
                    var backbutton = string.Format(LocalizationHelpers.GetString("Donation_Go_Back"), DonationAmount);
                    var confirmationButton = string.Format(LocalizationHelpers.GetString("CTA_Cancel"), DonationAmount);
                    // `Ok` here navigates to the status page with no payment response. Any other
                    // answer keeps the user on this screen.
                    var buttonClicked = await _dialogService.ShowAsync(tittle, subtitle, backbutton, confirmationButton, false, CancellationToken.None);
                    if (buttonClicked == DialogResponse.Ok)
                    {
                        NavigationServiceParameters.WizardFlow = "Donations";
                        await NavigateToAsync("ILOEPaymentStatus", NavigationLink.Simple);
                    }
                }
            }
            catch (Exception exception)
            {
                // Any failure from the dialogs, profile lookup, post or navigation is recorded as
                // unsuccessful and passed to the shared error handler.
                isDonationSuccessful = false;
                await ErrorHandler.HandleErrorAsync(exception, cancellationToken);
            }
            finally
            {
                // Runs on every exit from the try block, including cancellation and errors, so
                // each confirm attempt logs exactly one status event. Early validation returns
                // above skip it.
                var valuesFinalEvent = new Dictionary<string, string> {
                    { "donation_status", isDonationSuccessful.ToString() },
                    { "donation_amount_debited", DonationAmount.ToString() }
                };
                EventTracker?.Log("donation_status", valuesFinalEvent);
                // Pairs with the increment at the top of the try block, so the busy state is
                // released even when an exception was handled.
                DecrementBusyCounter();
            }
        }

        private Task UpdateDonationAmountAsync(decimal donationAmount)
        {
            // Ignored while busy, for example during the donation flow, so the amount cannot
            // change mid-payment.
            if (IsBusy)
            {
                return Task.CompletedTask;
            }

            DonationAmount = donationAmount;
            // Preset states are refreshed only for a positive amount with a loaded list. A zero
            // amount leaves the states as they were.
            if (DonationAmount > 0 && DonationAmounts is not null)
            {
                foreach (var amount in DonationAmounts)
                {
                    amount.State = MobileRechargeCreditState.Available;
                }
                // For example, an amount of 20 finds the preset whose `Amount` equals 20 and marks
                // it `Selected` after all presets were reset.
                var selectedRecharge = DonationAmounts.First(item => decimal.Equals(item.Amount, DonationAmount));
                if (selectedRecharge is not null)
                {
                    selectedRecharge.State = MobileRechargeCreditState.Selected;
                }
            }

            // Raised unconditionally so the view re-reads the preset states.
            RaisePropertyChanged(nameof(DonationAmounts));
            return Task.CompletedTask;
        }

        private async Task ExecuteSelectDonationAmountCommandAsync(DonationAmount donationAmount)
        {
            var currentDonationAmount = _selectedDonationAmount?.Amount;
            try
            {
                // Cleared first so the field stays null unless a matching, selectable preset is
                // found below.
                _selectedDonationAmount = null;
                if (donationAmount is not null && donationAmount.State != MobileRechargeCreditState.Unavailable && DonationAmounts.Any())
                {
                    foreach (var amount in DonationAmounts)
                    {
                        // `Unavailable` presets keep their state, and all others are reset before
                        // the match check.
                        if (amount.State != MobileRechargeCreditState.Unavailable)
                        {
                            amount.State = MobileRechargeCreditState.Available;
                        }
                        // Matching is by amount, so the chosen preset's amount also becomes
                        // `DonationAmount` and is announced to the view.
                        if (amount.Amount == donationAmount.Amount)
                        {
                            amount.State = MobileRechargeCreditState.Selected;
                            _selectedDonationAmount = donationAmount;

                            DonationAmount = donationAmount.Amount;
                            RaisePropertyChanged(nameof(DonationAmount));
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors during selection are reported to the event tracker and not rethrown, so
                // the command completes quietly.
                await EventTracker?.ErrorAsync(ex);
            }
        }
    }
}
