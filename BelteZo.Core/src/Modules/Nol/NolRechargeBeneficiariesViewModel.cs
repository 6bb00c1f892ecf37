/*
 * Drives the screen that lists saved nol cards. StartAsync loads the option list, the saved cards
 * and the cached user profile, and the three commands act on the user's choices. Selecting a card
 * goes through checks on inquiry availability, amount due status, amount limits, time since the
 * last transaction and product type, and ends in a dialog, a navigation, a delete, or nothing.
 * Deleting asks for confirmation, calls the service, then drops the card from the local list. Each
 * method that increments the busy counter decrements it in a finally block.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using BelteZo.Base.Commands;
using BelteZo.Base.Services.Helpers;
using BelteZo.Base.Utilities;
using BelteZo.Base.ViewModels;
using BelteZo.Base.ViewServices;
using BelteZo.Base.ViewServices.Navigation;
using BelteZo.Core.Services.BillPayments;
using BelteZo.Core.Services.Users;
using BelteZo.Localization;
using BelteZo.Models;
using BelteZo.Models.Api;
using BelteZo.Models.BillPayments;
using BelteZo.Models.Consts;

#endregion

namespace BelteZo.Core.Modules.NOL;

public class NolRechargeBeneficiariesViewModel : ViewModelBase {

    private readonly IUsersService _usersService;
    private readonly IDialogService _dialogService;
    private readonly IBillPaymentsService _billPaymentsService;

    private UserProfile _userProfile;

    public UserProfile UserProfile {
        get => _userProfile;
        private set => Set(ref _userProfile, value);
    }

    /// <summary>
    /// Null when the service returns null or when loading fails; kept as a mutable List so a
    /// deleted card can be removed locally without reloading.
    /// </summary>
    private List<Biller> _nolRechargeBeneficiaries;

    public List<Biller> NolRechargeBeneficiaries {
        get => _nolRechargeBeneficiaries;
        private set => Set(ref _nolRechargeBeneficiaries, value);
    }

    /// <summary>
    /// Holds every value of the enum, in the order Enum.GetValues returns them.
    /// </summary>
    private List<BillPaymentsOptionType> _nolRechargeOptions;

    public List<BillPaymentsOptionType> NolRechargeOptions {
        get => _nolRechargeOptions;
        private set => Set(ref _nolRechargeOptions, value);
    }

    public IAsyncCommand<BillPaymentsOptionType> AddNewNolAccountAsyncCommand { get; }

    public IAsyncCommand<Biller> SelectNolAccountAsyncCommand { get; }

    public IAsyncCommand<Biller> DeleteNolAccountAsyncCommand { get; }

    public override string NavigationKey => "NolRecharge";

    public NolRechargeBeneficiariesViewModel(ITaskManagerFactory taskManagerFactory,
                                             INavigationService navigationService,
                                             IUsersService usersService,
                                             IDialogService dialogService,
                                             IBillPaymentsService billPaymentsService)
        : base(taskManagerFactory, navigationService) {
        _usersService = usersService;
        _dialogService = dialogService;
        _billPaymentsService = billPaymentsService;

        AddNewNolAccountAsyncCommand = Command<BillPaymentsOptionType>.Async(ExecuteAddNewNolAccountCommandAsync);
        SelectNolAccountAsyncCommand = Command<Biller>.Async(ExecuteSelectNolAccountCommandAsync);
        DeleteNolAccountAsyncCommand = Command<Biller>.Async(ExecuteDeleteNolAccountCommandAsync);
    }

    protected override async Task StartAsync(CancellationToken cancellationToken) {
        try {
            // Incremented before any await so the screen shows as busy during both service calls;
            // the finally block always balances it.
            IncrementBusyCounter();

            // set nol card provider type list
            _nolRechargeOptions = new List<BillPaymentsOptionType>();
            foreach(object optionType in Enum.GetValues(typeof(BillPaymentsOptionType))) {
                _nolRechargeOptions.Add((BillPaymentsOptionType)optionType);
            }

            // set nol card beneficiaries
            IReadOnlyList<Biller> beneficiaries =
                await _billPaymentsService.GetNolRechargeDetailsAsync(cancellationToken);

            // A null result from the service leaves the list null rather than empty.
            _nolRechargeBeneficiaries = beneficiaries?.ToList();

            // The count is sent as a string, for example "3" for three cards, and is null when the
            // list is null.
            EventTracker?.Log("nol_landing_screen_open", new Dictionary<string, string> {
                {"Existing_nol_cards_count", _nolRechargeBeneficiaries?.Count.ToString()}
            });

            // The profile is read only after the cards load, so a failure in the cards call leaves
            // it unset.
            _userProfile = await _usersService.GetUserProfileFromCacheAsync(cancellationToken);
        } catch(Exception ex) {
            await EventTracker.ErrorAsync(ex);
            // Any failure clears the list, including one from the profile fetch after the cards
            // had already loaded.
            _nolRechargeBeneficiaries = null;
        } finally {
            // The fields above are written directly, so change notifications are raised here once
            // for both lists, on success and on failure alike.
            RaisePropertyChanged(nameof(NolRechargeBeneficiaries));
            RaisePropertyChanged(nameof(NolRechargeOptions));
            DecrementBusyCounter();
        }
    }

    private async Task ExecuteAddNewNolAccountCommandAsync(BillPaymentsOptionType option) {
        EventTracker?.Log("nol_add_new_bill");
        // navigate to add nol card details
        await NavigateToAsync("EnterNewNolCardDetails", NavigationLink.Simple);
    }

    private async Task ExecuteSelectNolAccountCommandAsync(Biller nolCardBeneficiary) {
        // Runs through TaskManager so the selection logic receives a cancellation token.
        await TaskManager.ExecuteWithCancellationToken(ct => ExecuteSelectNolCardBeneficiaryCommandAsync(nolCardBeneficiary, ct));
    }

    private async Task ExecuteSelectNolCardBeneficiaryCommandAsync(Biller nolCardBeneficiary, CancellationToken cancellationToken) {

        if(nolCardBeneficiary == null) {
            return;
        }

        // Added before any branch, so it is available to every screen navigated to below; it is
        // also added on paths that only show a dialog or return.
        NavigationService.AddParameter("NolPaymentSelectedCard", nolCardBeneficiary);

        if(nolCardBeneficiary.IsInquiryAvailable) {

            // nol card could be in any of the followings states apart from expired:
            // FETCHING - New account has been added but the bill is yet to be fetched
            // NOBILL - The card has no bill to be paid. Only top ups are done on these cards.
            // INVALID - Could not get bill. One of the params could have been wrong.

            // if amount due status is Invalid, remove the account
            if(nolCardBeneficiary.AmountDueStatus.EqualsCI("INVALID")) {
                await ExecuteDeleteNolAccountCommandAsync(nolCardBeneficiary);
                return;
            }

            // These states end the selection with no dialog and no navigation.
            if(nolCardBeneficiary.AmountDueStatus.EqualsCI("FETCHING") || nolCardBeneficiary.AmountDueStatus.EqualsCI("NOBILL")) {
                return;
            }

            // For EXPIRED, a fresh amount is requested first; if that fails, the error has already
            // been handled and the method ends with no navigation.
            if(nolCardBeneficiary.AmountDueStatus.EqualsCI("EXPIRED")) {

                // get the fresh amount if the bill exists in expired state
                if (await GetNolCardAmountDueAsync(nolCardBeneficiary, cancellationToken)) {
                    // navigate to Congratulations page when bill fetch is successful
                    NavigationServiceParameters.WizardFlow = "NolAccountCheckAmount";
                    await NavigateToAsync("Congratulations", NavigationLink.Simple);
                    return;
                }
            }
            else {

                // Any other status is checked against inclusive provider limits: with min 5 and
                // max 500, a due of 500 proceeds, and 501 shows the message with 5 and 500.
                decimal amountDue = nolCardBeneficiary.AmountDue.Amount;
                decimal providerMinAmount = nolCardBeneficiary.ProviderMinAmount;
                decimal providerMaxAmount = nolCardBeneficiary.ProviderMaxAmount;

                if(amountDue >= providerMinAmount && amountDue <= providerMaxAmount) {

                    // show message if paying within 10 mins
                    double millisecondsSinceLastTransaction = DateTime.UtcNow.Subtract(Globals.UtcEpocDateTime).TotalMilliseconds - nolCardBeneficiary.LastTransactionTime;
                    // 10 * 60 * 1000 = 600000 ms is ten minutes.
                    if (millisecondsSinceLastTransaction < 10 * 60 * 1000) {
                        await _dialogService.ShowAsync(Errors.BillPayments_WaitFewMinsForNextTransaction, Strings.CTA_OkGotIt, cancellationToken);
                        return;
                    }

                    // navigate to collect payment page when payment is possible
                    await NavigateToAsync("NolRechargeSummary", NavigationLink.Simple);
                }
                else {

                    // otherwise, show a message
                    await _dialogService.ShowAsync(string.Format(Errors.BillPayments_InvalidAmountDue, providerMinAmount, providerMaxAmount), 
                        Strings.CTA_OkGotIt, cancellationToken);
                }
            }
        }
        else {

            // Without inquiry, the ten-minute wait check runs before any product check.
            string productDisplayType = nolCardBeneficiary.ProductDisplayType;

            // show message if paying within 10 mins
            double millisecondsSinceLastTransaction = DateTime.UtcNow.Subtract(Globals.UtcEpocDateTime).TotalMilliseconds - nolCardBeneficiary.LastTransactionTime;
            if(millisecondsSinceLastTransaction < 10 * 60 * 1000) {
                await _dialogService.ShowAsync(Errors.BillPayments_WaitFewMinsForNextTransaction, Strings.CTA_OkGotIt, cancellationToken);
                return;
            }

            // whether to allow user to select amount based on whether:
            // 1. Product Display Type is 'Package' or 'Topup'
            // 2. The card has products to choose from
            if(productDisplayType.EqualsCI(BillerProductType.Package) || productDisplayType.EqualsCI(BillerProductType.Topup)) {

                // A Package or Topup card with at least one product goes to amount selection; any
                // other type, or an empty product list, falls through to the card details screen.
                if(nolCardBeneficiary.Products.Count > 0) {
                    await NavigateToAsync("NolRechargeAmountSelection", NavigationLink.Simple);
                    return;
                }
            }

            // otherwise navigate to collect nol card details to pay directly
            await NavigateToAsync("EnterNewNolCardDetails", NavigationLink.Simple);
        }
    }

    /// <summary>
    /// Returns true only when the fetch call completes without throwing; the fetched data is not
    /// read here. Errors are passed to ErrorHandler and produce false, and the busy counter wraps
    /// the call.
    /// </summary>
    private async Task<bool> GetNolCardAmountDueAsync(Biller nolCardBeneficiary, CancellationToken cancellationToken) {

        bool success = false;

        try {

            IncrementBusyCounter();

            // fetch amount due
            await _billPaymentsService.GetFetchAmountDue(nolCardBeneficiary?.BillerId, cancellationToken);

            success = true;
        }
        catch(Exception ex) {
            await ErrorHandler.HandleErrorAsync(ex, cancellationToken);
            success = false;
        }
        finally {
            DecrementBusyCounter();
        }

        return success;
    }

    private Task ExecuteDeleteNolAccountCommandAsync(Biller nolCardBeneficiary) {
        // Returns the TaskManager task directly, so the INVALID branch above awaits the whole
        // confirm-and-delete flow.
        return TaskManager.ExecuteWithCancellationToken(ct => ExecuteDeleteNolCardAccountCommandAsync(nolCardBeneficiary, ct));
    }

    private async Task ExecuteDeleteNolCardAccountCommandAsync(Biller nolCardBeneficiary, CancellationToken cancellationToken) {

        bool nolCardRemoved = false;

        try {
            IncrementBusyCounter();

            // Only an Ok response counts as confirmation; any other response leaves the card in
            // place.
            const DialogResponse YES = DialogResponse.Ok;

            string message = LocalizationHelpers.GetString("BillPayments_BillerDelete_Confirm");

            // The dialog uses CancellationToken.None, so the command's token cannot dismiss it;
            // that token is used for the service delete.
            if (await _dialogService.ShowAsync(message, string.Empty, LocalizationHelpers.GetString("CTA_No_Cancel"), LocalizationHelpers.GetString("CTA_Yes_Delete"), false, CancellationToken.None) == YES) {

                // remove it from the user selected payment account
                await _billPaymentsService.DeleteBillerAsync(nolCardBeneficiary?.BillerId, cancellationToken);

                // The card is removed locally only after the service call returns, so a failed
                // delete leaves the list unchanged.
                _nolRechargeBeneficiaries.Remove(nolCardBeneficiary);

                nolCardRemoved = true;
            }
        }
        catch(Exception ex) {
            nolCardRemoved = false;
            await ErrorHandler.HandleErrorAsync(ex, cancellationToken);
        }
        finally {

            // The list instance itself is unchanged, so the setter would not notice the removal;
            // the notification is raised explicitly, and only when a card was removed.
            if(nolCardRemoved) {
                RaisePropertyChanged(nameof(NolRechargeBeneficiaries));
            }

            DecrementBusyCounter();
        }
    }
}
