/*
 * Drives the dashboard card that shows the card balance and the latest card transactions, and
 * offers an action that depends on the card status. StartAsync loads the balance details first and
 * the transactions second, because the transaction load reads the subscription flag and card
 * status from those details and skips itself after a balance failure. The two error flags cascade
 * through their setters: a balance error clears the details and raises the transactions error,
 * which then clears the list and the view-all flag. The subscribe command routes by card status to
 * a subscription dialog, an identification update flow or the block card screen, and a confirmed
 * subscription reloads both parts.
 */
using BelteZo.Base.Commands;
using BelteZo.Base.Services.Helpers;
using BelteZo.Base.Utilities;
using BelteZo.Base.ViewModels;
using BelteZo.Base.ViewServices;
using BelteZo.Base.ViewServices.Navigation;
using BelteZo.Core.Services.Subscriptions;
using BelteZo.Core.Services.Users;
using BelteZo.Localization;
using BelteZo.Models;
using BelteZo.Models.Api;
using BelteZo.Models.Consts;
using BelteZo.Models.KYC;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace BelteZo.Core.Modules.Dashboard.Cards
{
    public class CardBalanceCardViewModel : ViewModelBase
    {
        private readonly IDialogService _dialogService;
        private readonly ISubscriptionsService _subscriptionsService;
        private readonly IUsersService _usersService;
        /// <summary>
        /// LoadCardBalanceDetailsAsync writes this field directly rather than through the property,
        /// so it can adjust the fee wording before any change is announced.
        /// </summary>
        private CardBalanceDetails _cardBalanceDetails;
        private IReadOnlyList<CardTransaction> _latestTransactions;
        private bool _hasCardBalanceError;
        private bool _hasTransactionsError;
        private bool _isSubscribing;
        private bool _canViewAllTransactions;

        #region Properties

        public CardBalanceDetails CardBalanceDetails
        {
            get => _cardBalanceDetails;
            private set => Set(ref _cardBalanceDetails, value);
        }

        public IReadOnlyList<CardTransaction> LatestTransactions
        {
            get => _latestTransactions;
            private set => Set(ref _latestTransactions, value);
        }

        public bool HasCardBalanceError
        {
            get => _hasCardBalanceError;
            // Setting true clears the details and also forces the transactions error, because
            // transactions cannot be shown without balance details; setting false leaves the
            // transactions error as it was, so the retry command can clear it on its own.
            private set
            {
                Set(ref _hasCardBalanceError, value);

                if (value)
                {
                    CardBalanceDetails = null;
                    HasTransactionsError = true;
                }
            }
        }

        public bool HasTransactionsError
        {
            get => _hasTransactionsError;
            // Setting true empties the transaction list and hides view-all; setting false changes
            // nothing else.
            private set
            {
                Set(ref _hasTransactionsError, value);

                if (value)
                {
                    CanViewAllTransactions = false;
                    LatestTransactions = null;
                }
            }
        }

        public bool IsSubscribing
        {
            get => _isSubscribing;
            private set => Set(ref _isSubscribing, value);
        }

        public bool CanViewAllTransactions
        {
            get => _canViewAllTransactions;
            private set => Set(ref _canViewAllTransactions, value);
        }

        public bool IsSubscribedToBalanceEnquiry
            => CardBalanceDetails?.IsSubscribedToBalanceEnquiry ?? false;

        /// <summary>
        /// Matches the status without regard to case, so "ACTIVE" and "active" both count; null
        /// details give false.
        /// </summary>
        public bool IsCardActive => CardBalanceDetails?.CardStatus.EqualsCI("Active") ?? false;

        /// <summary>
        /// Uses the same two conditions that LoadLatestTransactionsAsync checks before it fetches
        /// anything.
        /// </summary>
        public bool CanDisplayTransactions => IsSubscribedToBalanceEnquiry && IsCardActive;

        #endregion

        #region Commands

        public readonly IAsyncCommand SubscribeAsyncCommand;
        public readonly IAsyncCommand ViewAllTransactionsAsyncCommand;
        public readonly IAsyncCommand TryAgainAsyncCommand;
        public readonly IAsyncCommand ReferralProgramAsyncCommand;
        public readonly IAsyncCommand OnProfileAsyncCommand;

        #endregion

        public override string NavigationKey => "DashboardCardsBalance";

        public CardBalanceCardViewModel(
                ITaskManagerFactory taskManagerFactory,
                INavigationService navigationService,
                IDialogService dialogService,
                IUsersService usersService,
                ISubscriptionsService subscriptionsService)
           : base(taskManagerFactory, navigationService)
        {
            _dialogService = dialogService;
            _usersService = usersService;
            _subscriptionsService = subscriptionsService;

            // Subscribe and retry run through the task manager, which supplies their cancellation
            // token; the other commands take no token.
            SubscribeAsyncCommand =
                Command.Async(() => TaskManager.ExecuteWithCancellationToken(ExecuteSubscribeCommandAsync));

            ViewAllTransactionsAsyncCommand =
                Command.Async(ExecuteViewAllTransactionsCommandAsync);

            TryAgainAsyncCommand =
                Command.Async(() => TaskManager.ExecuteWithCancellationToken(ExecuteRetryCommandAsync));

            ReferralProgramAsyncCommand =
                Command.Async(ExecuteReferralProgramCommandAsync);

            OnProfileAsyncCommand =
                Command.Async(ExecuteOnProfileAsyncCommandAsync);
        }

        #region Lifecycle

        protected override async Task StartAsync(CancellationToken cancellationToken)
        {
            // Runs in sequence rather than in parallel, because the second load reads state that
            // the first one sets.
            await LoadCardBalanceDetailsAsync(cancellationToken);
            await LoadLatestTransactionsAsync(cancellationToken);
        }

        #endregion

        #region Balance Enquiry

        async Task SubscribeAsync(CancellationToken cancellationToken)
        {
            try
            {
                IsSubscribing = true;

                // Fills the localized template with the currency code, the fee and the fee period.
                // For example, a fee of 5 and a period of "month" give the arguments AED, 5,
                // month; with no details the fee formats as empty and the period falls back to an
                // empty string.
                var message = string.Format(
                    LocalizationHelpers.GetString("Subscriptions_Subscribe_ConfirmationMessage"),
                    "AED",
                    CardBalanceDetails?.BalanceEnquiryFee,
                    CardBalanceDetails?.BalanceEnquiryFeeIteration ?? "");

                var response = await _dialogService.ShowAsync(
                    message,
                    LocalizationHelpers.GetString("CTA_NotNow"),
                    LocalizationHelpers.GetString("CTA_Subscribe"),
                    isDestructive: false,
                    ct: cancellationToken);

                // Only the Ok response subscribes; any other response leaves the card unchanged.
                if (response == DialogResponse.Ok)
                {
                    await _subscriptionsService.SubscribeByCodeAsync("BE", cancellationToken);

                    // The reload picks up the new subscription flag so that the transactions can
                    // appear.
                    await LoadCardBalanceDetailsAsync(cancellationToken);
                    await LoadLatestTransactionsAsync(cancellationToken);
                }
            }
            catch (Exception ex)
            {
                // The load methods catch their own errors, so what reaches this handler comes from
                // the dialog or the subscription call.
                await ErrorHandler.HandleErrorAsync(ex, cancellationToken);
            }
            finally
            {
                // Runs on every path, so the subscribing state is cleared after a failure or
                // cancellation as well.
                IsSubscribing = false;
            }
        }

        /// <summary>
        /// Logs the tap before navigating to the full transaction list.
        /// </summary>
        async Task ExecuteViewAllTransactionsCommandAsync()
        {
            EventTracker?.Log("dashboard_view_all_trx");
            await NavigateToAsync("Transactions", NavigationLink.Simple);
        }

        async Task LoadCardBalanceDetailsAsync(CancellationToken cancellationToken)
        {
            // Start loading
            IncrementBusyCounter();

            try
            {
                // The result goes into the backing field, so no change is announced until the fee
                // period below has been adjusted; RaisePropertyChanged then announces the change
                // once.
                _cardBalanceDetails = await _usersService.GetCardBalanceDetailsAsync(false, cancellationToken);

                if (_cardBalanceDetails != null)
                {
                    // Shares the loaded details with other screens through the navigation
                    // parameters under this key.
                    NavigationService.AddParameter(
                        "RepeatTransferCardBalanceCache",
                        _cardBalanceDetails);

                    var balanceEnquiryFeeIteration =
                        _cardBalanceDetails.BalanceEnquiryFeeIteration;

                    // Lowercases the first letter of the fee period, which is later inserted into
                    // the subscription confirmation message. For example, "Monthly" becomes
                    // "monthly"; null, one-character and already lowercase values are left as they
                    // are.
                    if (balanceEnquiryFeeIteration?.Length > 1
                        && !char.IsLower(balanceEnquiryFeeIteration[0]))
                    {
                        _cardBalanceDetails.BalanceEnquiryFeeIteration =
                            $"{char.ToLower(balanceEnquiryFeeIteration[0])}{balanceEnquiryFeeIteration.Substring(1, balanceEnquiryFeeIteration.Length - 1)}";
                    }
                }

                // Raised even when the service returned null, so bound views refresh either way.
                RaisePropertyChanged(nameof(CardBalanceDetails));
                HasCardBalanceError = false;
            }
            catch (Exception ex)
            {
                CardBalanceDetails = null;
                // The setter cascades, so this also sets the transactions error and clears the
                // list.
                HasCardBalanceError = true;

                await EventTracker?.ErrorAsync(ex);
            }
            finally
            {
                DecrementBusyCounter();
            }
        }

        async Task LoadLatestTransactionsAsync(CancellationToken cancellationToken)
        {
            // After a balance failure the cascade has already set the transactions error, so there
            // is nothing to load.
            if (HasCardBalanceError)
            {
                return;
            }

            IncrementBusyCounter();

            try
            {
                var loadTransactions =
                    CardBalanceDetails?.IsSubscribedToBalanceEnquiry
                        ?? false;

                // An inactive card or a missing balance enquiry subscription means nothing is
                // fetched; the list and view-all flag are cleared instead, and the finally block
                // still releases the busy counter for this early return.
                if (!IsCardActive || !loadTransactions)
                {
                    LatestTransactions = null;
                    CanViewAllTransactions = false;
                    return;
                }

                LatestTransactions =
                    await _usersService.GetLatestCardTransactionsAsync(false, cancellationToken);

                // View-all shows only when more than one transaction came back: 2 or more give
                // true, 1 or 0 give false, and a null list compares as false.
                CanViewAllTransactions = LatestTransactions?.Count > 1;
                HasTransactionsError = false;
                return;
            }
            catch (Exception ex)
            {
                HasTransactionsError = true;

                await EventTracker?.ErrorAsync(ex);
            }
            finally
            {
                DecrementBusyCounter();
            }
        }

        #endregion

        /// <summary>
        /// Sets the KYC wizard parameters for an Emirates ID renewal before navigating to the
        /// wizard's first screen. Finishing returns to the dashboard, no cancel destination is set,
        /// and a passport is accepted.
        /// </summary>
        async Task StartUpdateIdentificationFlowAsync()
        {
            NavigationServiceParameters.KYC.IdentificationUpdateMode =
                IdentificationUpdateMode.Renewal;

            NavigationServiceParameters.KYC.FinishDestinationKey = "Dashboard";
            NavigationServiceParameters.KYC.CancelDestinationKey = null;

            NavigationServiceParameters.WizardFlow = "UpdateEmiratesId";

            NavigationServiceParameters.KYC.IdentificationDocumentType = IdentificationDocumentType.EmiratesId;
            NavigationServiceParameters.KYC.AllowPassport = true;

            await NavigateToAsync("IdPhotoFront", NavigationLink.Simple);
        }

        #region TryAgain

        /// <summary>
        /// A balance error reloads both parts, in the same order as at startup; otherwise only a
        /// transactions error is retried, and when neither error is set nothing happens.
        /// </summary>
        async Task ExecuteRetryCommandAsync(CancellationToken cancellationToken)
        {
            if (HasCardBalanceError)
            {
                await LoadCardBalanceDetailsAsync(cancellationToken);
                await LoadLatestTransactionsAsync(cancellationToken);
                return;
            }

            if (HasTransactionsError)
            {
                await LoadLatestTransactionsAsync(cancellationToken);
            }
        }

        #endregion

        #region Get Card Referral

        async Task ExecuteReferralProgramCommandAsync()
        {
            await NavigateToAsync("ReferralProgramInvite", NavigationLink.Simple);
        }

        #endregion

        #region Blocked Reasons & Profile
        /// <summary>
        /// Logs the analytics event for the action the subscribe button stands for, matching the
        /// status without regard to case; blank or unrecognized statuses log nothing.
        /// </summary>
        void LogBlockedButtonEvent()
        {
            var status = CardBalanceDetails?.CardStatus;
            if (string.IsNullOrWhiteSpace(status))
            {
                return;
            }

            if (status.EqualsCI("Issued"))
            {
                EventTracker?.Log("v2_dashboard_activate_card");
            }
            else if(status.EqualsCI("Active"))
            {
                EventTracker?.Log("v2_dashboard_sub_balance_enquiry");
            }
            else if(status.EqualsCI("Blocked") || status.EqualsCI("HardBlocked"))
            {
                EventTracker?.Log("v2_dashboard_unblock_card");
            }
        }
        async Task ExecuteSubscribeCommandAsync(CancellationToken cancellationToken)
        {
            LogBlockedButtonEvent();
            // Active subscribes, Issued starts the identification update flow, and Blocked or
            // HardBlocked opens the block card screen; any other status does nothing after the log
            // call.
            switch (CardBalanceDetails.CardStatus)
            {
                case "Active":
                    await SubscribeAsync(cancellationToken);
                    break;
                case "Issued":
                    await StartUpdateIdentificationFlowAsync();
                    break;
                case "Blocked":
                case "HardBlocked":
                    await NavigateToAsync("BlockCard", NavigationLink.Simple);
                    break;
            }
        }
        async Task ExecuteOnProfileAsyncCommandAsync()
        {
            await NavigateToAsync("Profile", NavigationLink.Simple);
        }
        #endregion
    }
}
