/*
 * Backs a screen that lists the user's saved billers and routes each one into the right payment
 * step. StartAsync fills the bill option list from every enum value, loads billers from the bill
 * payments service and the user profile from cache, then raises change notifications for Billers
 * and BillOptions in its finally block. Selecting a biller branches on inquiry support and
 * amount-due status to delete, refresh the amount, show a dialog or navigate. Deleting asks for
 * confirmation, calls the service, then removes the biller from the shared _billers list. Each
 * IncrementBusyCounter call is paired with a DecrementBusyCounter in a finally block.
 */
using BelteZo.Base;
using BelteZo.Base.Commands;
using BelteZo.Base.Services.Helpers;
using BelteZo.Base.Utilities;
using BelteZo.Base.ViewModels;
using BelteZo.Base.ViewServices;
using BelteZo.Base.ViewServices.Navigation;
using BelteZo.Localization;
using BelteZo.Models;
using BelteZo.Models.Api;
using BelteZo.Models.BillPayments;
using BelteZo.Models.Consts;

using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace BelteZo.Core.Modules.BillPayments
{
    public class BillPaymentsAllBillsViewModel : ViewModelBase
    {
        private readonly BelteZo.Core.Services.Users.IUsersService _usersService;

        private readonly IPlatformService _platformService;
        private readonly IDialogService _dialogService;

        private readonly Core.Services.BillPayments.IBillPaymentsService _billPaymentsService;

        /// <summary>
        /// Set while a fullscreen video is being awaited, so a second tap returns early instead of
        /// starting another playback.
        /// </summary>
        private bool _isVideoPlaying;
        private UserProfile _userProfile;
        /// <summary>
        /// Stays null when loading fails or the service returns null. The delete flow changes this
        /// list in place.
        /// </summary>
        private List<Biller> _billers;

        /// <summary>
        /// The setters go through Set, which raises change notification. StartAsync writes the
        /// backing fields directly and raises notifications itself afterwards.
        /// </summary>
        public UserProfile UserProfile { get => _userProfile; private set => Set(ref _userProfile, value); }

        public List<Biller> Billers { get => _billers; private set => Set(ref _billers, value); }

        private List<BillPaymentsOptionType> _billOptions;

        public List<BillPaymentsOptionType> BillOptions { get => _billOptions; private set => Set(ref _billOptions, value); }

        public IAsyncCommand<BillPaymentsOptionType> AddBillerAsyncCommand { get; }

        public IAsyncCommand<Biller> SelectBillerAsyncCommand { get; }

        public IAsyncCommand<Biller> DeleteBillerAsyncCommand { get; }

        public IAsyncCommand PlayVideoFullscreenAsyncCommand { get; }

        /// <summary>
        /// This key is also passed as the country selection origin when a biller is added.
        /// </summary>
        public override string NavigationKey => "BillPaymentsAllBills";

        public BillPaymentsAllBillsViewModel(ITaskManagerFactory taskManagerFactory,
                                             INavigationService navigationService,
                                             BelteZo.Core.Services.Users.IUsersService usersService,
                                             IPlatformService platformService,
                                             IDialogService dialogService,
                                             Core.Services.BillPayments.IBillPaymentsService billPaymentsService)
                                             : base(taskManagerFactory, navigationService)
        {
            _usersService = usersService;
            _platformService = platformService;
            _dialogService = dialogService;
            _billPaymentsService = billPaymentsService;

            AddBillerAsyncCommand = Command<BillPaymentsOptionType>.Async(ExecuteAddBillerCommandAsync);
            SelectBillerAsyncCommand = Command<Biller>.Async(ExecuteSelectBillerCommandAsync);
            DeleteBillerAsyncCommand = Command<Biller>.Async(ExecuteDeleteBillerCommandAsync);
            PlayVideoFullscreenAsyncCommand = Command.Async(ExecutePlayVideoFullscreenCommandAsync);
        }

        /// <summary>
        /// The finally block raises Billers and BillOptions even after a failure, so the view
        /// always refreshes. The busy counter is always released.
        /// </summary>
        protected override async Task StartAsync(CancellationToken cancellationToken)
        {
            try
            {
                IncrementBusyCounter();

                // Gets one entry per BillPaymentsOptionType value, in the order Enum.GetValues
                // returns them.
                _billOptions = new List<BillPaymentsOptionType>();

                foreach (var item in Enum.GetValues(typeof(BillPaymentsOptionType)))
                {
                    _billOptions.Add((BillPaymentsOptionType)item);
                }

                var billers = await _billPaymentsService.GetBillersAsync(cancellationToken);

                // The null-conditional keeps a null result from the service as a null list instead
                // of throwing.
                _billers = billers?.ToList();

                _userProfile = await _usersService.GetUserProfileFromCacheAsync(cancellationToken);
            }
            catch (Exception ex)
            {
                await EventTracker.ErrorAsync(ex);

                // Clears the list after any exception, including one from the profile lookup, so
                // the view shows no billers rather than a partly loaded state.
                _billers = null;
            }
            finally
            {
                RaisePropertyChanged(nameof(Billers));

                RaisePropertyChanged(nameof(BillOptions));

                DecrementBusyCounter();
            }
        }

        /// <summary>
        /// The navigation parameters are set before navigating so the country selection flow knows
        /// where it came from, which transfer type it serves, and that it should dismiss to
        /// BillPaymentsMain.
        /// </summary>
        private async Task ExecuteAddBillerCommandAsync(BillPaymentsOptionType option)
        {
            EventTracker?.Log("add_new_bill");

            NavigationService.AddParameter("SelectCountryDismissModalDestination", "BillPaymentsMain");

            NavigationServiceParameters.CountrySelectionOrigin = NavigationKey;
            NavigationServiceParameters.SelectCountryTransferType = "BillPayment";

            await NavigateToAsync("CountrySelection", NavigationLink.Simple);
        }

        /// <summary>
        /// The flag is set before the await and cleared after PlayVideoFullScreenAsync returns,
        /// which guards against repeated taps during playback.
        /// </summary>
        private async Task ExecutePlayVideoFullscreenCommandAsync()
        {
            if (_isVideoPlaying)
            {
                return;
            }

            EventTracker?.Log("bills_video");

            _isVideoPlaying = true;

            await _platformService.PlayVideoFullScreenAsync(UserProfile.BillPaymentVideoURL);

            _isVideoPlaying = false;
        }

        /// <summary>
        /// Runs the real handler through TaskManager so that it gets a cancellation token.
        /// </summary>
        private async Task ExecuteSelectBillerCommandAsync(Biller biller)
            => await TaskManager.ExecuteWithCancellationToken(ct => ExecuteSelectBillerCommandAsync(biller, ct));

        /// <summary>
        /// The biller is stored as a navigation parameter before any branching, so every
        /// destination screen can read it. Billers that support inquiry are routed by
        /// AmountDueStatus, compared case-insensitively. Other billers are routed by product type
        /// once the recent-transaction check passes.
        /// </summary>
        private async Task ExecuteSelectBillerCommandAsync(Biller biller, CancellationToken cancellationToken)
        {
            if (biller is null)
            {
                return;
            }

            NavigationService.AddParameter(
                "BillPaymentSelectedBiller",
                biller);

            if (biller.IsInquiryAvailable)
            {
                // An INVALID amount due sends the user into the delete confirmation flow instead
                // of payment.
                if (biller.AmountDueStatus.EqualsCI("INVALID"))
                {
                    await ExecuteDeleteBillerCommandAsync(biller);

                    return;
                }
                else if (biller.AmountDueStatus.EqualsCI("FETCHING") || biller.AmountDueStatus.EqualsCI("NOBILL"))
                {
                    // While the amount is being fetched, or when there is no bill, a tap does
                    // nothing.
                    return;
                }
                else if (biller.AmountDueStatus.EqualsCI("EXPIRED"))
                {
                    // An expired amount is fetched again. Only a successful fetch moves on to the
                    // Congratulations screen in the BillPaymentsCheckAmount flow. A failure has
                    // already been reported by the error handler, so the user stays on this
                    // screen.
                    var result = await GetBillerAmountDueAsync(biller, cancellationToken);

                    if (result)
                    {
                        NavigationServiceParameters.WizardFlow = "BillPaymentsCheckAmount";

                        await NavigateToAsync("Congratulations", NavigationLink.Simple);
                    }
                }
                else
                {
                    EventTracker?.Log(
                        "bills_card_pay",
                        new Dictionary<string, string>
                        {
                            { "Biller", biller?.ProviderName ?? string.Empty }
                        });

                    // One specific provider code also logs its own analytics event. Here the
                    // comparison ignores case.
                    if (biller.ProviderCode.EqualsCI("784000000000014"))
                    {
                        EventTracker?.Log("nol_bills_card_pay");
                    }

                    // The bounds are inclusive. For example, with a minimum of 10 and a maximum of
                    // 1000, a due amount of 1000 goes on to the summary and 1000.01 shows the
                    // invalid-amount dialog.
                    var amountDue = biller.AmountDue.Amount;
                    var minAmount = biller.ProviderMinAmount;
                    var maxAmount = biller.ProviderMaxAmount;

                    //check due amount, some providers returns incorrect amounts data, wich causes exceptions in payments
                    if (amountDue >= minAmount && amountDue <= maxAmount)
                    {
                        // Milliseconds since Globals.UtcEpocDateTime minus LastTransactionTime
                        // gives the time since the last payment, and 600000 ms is 10 minutes. If
                        // the last payment was 4 minutes ago, the gap is 240000, which is under
                        // the limit, so the wait dialog is shown instead of the summary.
                        if ((DateTime.UtcNow.Subtract(Globals.UtcEpocDateTime))
                            .TotalMilliseconds - biller.LastTransactionTime < 600000)
                        {
                            await _dialogService.ShowAsync(
                                Errors.BillPayments_WaitFewMinsForNextTransaction,
                                Strings.CTA_OkGotIt,
                                cancellationToken);
                        }
                        else
                        {
                            await NavigateToAsync("BillSummary", NavigationLink.Simple);
                        }
                    }
                    else
                    {
                        // The message is filled with the provider's minimum and maximum amounts.
                        await _dialogService.ShowAsync(
                            string.Format(
                                Errors.BillPayments_InvalidAmountDue,
                                minAmount,
                                maxAmount
                            ),
                            Strings.CTA_OkGotIt,
                            cancellationToken
                        );
                    }
                }
            }
            else
            {
                // Billers without inquiry have no amount due, so the user either picks a product
                // or types an amount.
                var productType = biller.ProductDisplayType;

                EventTracker?.Log(
                    "bills_card_pay",
                    new Dictionary<string, string>
                    {
                        { "Biller", biller?.ProviderName ?? string.Empty }
                    });

                // The same provider code check as the inquiry branch, but with a case-sensitive
                // Equals.
                if (biller.ProviderCode.Equals("784000000000014"))
                {
                    EventTracker?.Log("nol_bills_card_pay");
                }

                // The 10-minute cooldown is checked before product routing, and the return stops
                // all navigation while it applies.
                if ((DateTime.UtcNow.Subtract(Globals.UtcEpocDateTime))
                    .TotalMilliseconds - biller.LastTransactionTime < 600000)
                {
                    await _dialogService.ShowAsync(
                        Errors.BillPayments_WaitFewMinsForNextTransaction,
                        Strings.CTA_OkGotIt,
                        cancellationToken);

                    return;
                }

                // Package and top-up billers go to the packages screen only when they have
                // products. An empty product list, like any other product type, goes to amount
                // input.
                if (productType.EqualsCI(BillerProductType.Package) ||
                    productType.EqualsCI(BillerProductType.Topup))
                {
                    if (biller.Products.Count > 0)
                    {
                        await NavigateToAsync("BillPaymentsPackages", NavigationLink.Simple);
                    }
                    else
                    {
                        await NavigateToAsync("BillPaymentsInputAmount", NavigationLink.Simple);
                    }
                }
                else
                {
                    await NavigateToAsync("BillPaymentsInputAmount", NavigationLink.Simple);
                }
            }
        }

        /// <summary>
        /// Returns true only if the fetch call finishes without throwing. Exceptions are passed to
        /// ErrorHandler and give false, and the busy counter is released in every case.
        /// </summary>
        private async Task<bool> GetBillerAmountDueAsync(Biller biller, CancellationToken cancellationToken)
        {
            var success = false;
            try
            {
                IncrementBusyCounter();

                EventTracker?.Log(
                    "bills_checkamt",
                    new Dictionary<string, string>
                    {
                        { "Biller", biller?.ProviderName ?? string.Empty }
                    });

                // The call's result is not read here. Success means only that it did not throw.
                await _billPaymentsService.GetFetchAmountDue(biller.BillerId, cancellationToken);

                success = true;
            }
            catch (Exception ex)
            {
                await ErrorHandler.HandleErrorAsync(ex, cancellationToken);

                success = false;
            }
            finally
            {
                DecrementBusyCounter();
            }

            return success;
        }

        /// <summary>
        /// Returns the TaskManager task directly, so the cancellation-aware overload below runs
        /// with a token.
        /// </summary>
        private Task ExecuteDeleteBillerCommandAsync(Biller biller)
            => TaskManager.ExecuteWithCancellationToken(ct => ExecuteDeleteBillerCommandAsync(biller, ct));

        /// <summary>
        /// Notifies the view only when the biller was actually removed. A cancelled dialog or a
        /// failed service call leaves the list and its notification unchanged.
        /// </summary>
        private async Task ExecuteDeleteBillerCommandAsync(Biller biller, CancellationToken cancellationToken)
        {
            var billerRemoved = false;
            try
            {
                IncrementBusyCounter();

                var eventParams = new Dictionary<string, string>
                {
                    {"Biller", biller?.ProviderName ?? string.Empty}
                };

                EventTracker?.Log("bills_delete", eventParams);

                // The confirmation uses CancellationToken.None, so the command's token does not
                // dismiss it. Only DialogResponse.Ok goes on to delete.
                var dialogResult = await _dialogService.ShowAsync(
                    LocalizationHelpers.GetString("BillPayments_BillerDelete_Confirm"),
                    String.Empty,
                    LocalizationHelpers.GetString("CTA_No_Cancel"),
                    LocalizationHelpers.GetString("CTA_Yes_Delete"),
                    false,
                    CancellationToken.None);

                if (dialogResult == DialogResponse.Ok)
                {
                    EventTracker?.Log("bills_delete_yes", eventParams);

                    await _billPaymentsService.DeleteBillerAsync(biller?.BillerId, cancellationToken);

                    // The list is changed in place and its reference stays the same, so Set would
                    // not fire. That is why the finally block raises the notification by hand.
                    _billers.Remove(biller);

                    billerRemoved = true;
                }
            }
            catch (Exception ex)
            {
                billerRemoved = false;
                await ErrorHandler.HandleErrorAsync(ex, cancellationToken);
            }
            finally
            {
                if (billerRemoved)
                    RaisePropertyChanged(nameof(Billers));

                // Balances the IncrementBusyCounter call at the start, whether the delete
                // succeeded, was declined or failed.
                DecrementBusyCounter();
            }
        }
    }
}
