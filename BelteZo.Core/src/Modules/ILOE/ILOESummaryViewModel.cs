/*
 * Runs the summary screen's Continue. It checks the card balance against the selected option's
 * total, posts the premium payment with that result and then moves to the policy status screen.
 * The selected option comes from NavigationServiceParameters.ILOE, where the premium selection
 * screen stores it, and the outcome is written back there as SubscriptionStatus. The busy counter
 * covers the whole sequence. An analytics event with "success" or "fail" is logged in finally for
 * every attempt that gets past the selection guard.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using BelteZo.Base.Services.Helpers;
using BelteZo.Base.Utilities;
using BelteZo.Base.ViewModels;
using BelteZo.Base.ViewServices;
using BelteZo.Base.ViewServices.Navigation;
using BelteZo.Core.Services.ILOE;
using BelteZo.Core.Services.Users;
using BelteZo.Localization;
using BelteZo.Models;
using BelteZo.Models.Api;
using BelteZo.Models.Consts;
using BelteZo.Models.ILOE;
using BelteZo.Models.Navigation;
using BelteZo.Base.Monitoring;

namespace BelteZo.Core.Modules.ILOE
{
    /// <summary>
    /// Pays the chosen premium. The balance check does not block the payment, unless the user
    /// leaves to unblock the card; its result is sent to the server as IsBalanceAvailable.
    /// </summary>
    public class ILOESummaryViewModel : ViewModelBase
    {
        private readonly IILOEService _iloeService;
        private readonly IUsersService _usersService;
        private readonly IDialogService _dialogService;

        public override string NavigationKey => NavigationKeys.ILOE.ILOESummary;

        public ILOESummaryViewModel(ITaskManagerFactory taskManagerFactory, INavigationService navigationService, IILOEService iloeService, IUsersService usersService, IDialogService dialogService) : base(taskManagerFactory, navigationService)
        {
            _iloeService = iloeService;
            _usersService = usersService;
            _dialogService = dialogService;
        }

        protected override async Task ExecuteContinueCommandAsync(CancellationToken cancellationToken)
        {
            // Without a selection nothing is posted. Because this returns before the try, the busy
            // counter does not change and no analytics event is logged.
            if (NavigationServiceParameters.ILOE.SelectedPaymentOption == null)
            {
                return;
            }

            var status = string.Empty;

            try
            {
                // Paired with DecrementBusyCounter in finally, so the counter is restored even
                // when the check or the post throws.
                IncrementBusyCounter();

                // A missing balance, a blocked card the user does not unblock or too little
                // balance all give false, and the payment request is still posted.
                var userHasEnoughBalance = await AssertUserHasEnoughBalanceAsync(cancellationToken);
                var premiumPaymentRequest = new ILOEPaymentRequest
                {
                    PaymentOptionId = NavigationServiceParameters.ILOE.SelectedPaymentOption.Id,
                    IsBalanceAvailable = userHasEnoughBalance
                };
                await _iloeService.PostILOEPremiumPaymentAsync(premiumPaymentRequest, cancellationToken);
                // Set only after the post completes. If the navigation below throws, the catch
                // overwrites it with "fail".
                status = "success";

                // Example: a balance of 80 against a total of 100 gives false and PENDINGPAYMENT,
                // while a balance of 100 or more gives true and INPROGRESS.
                NavigationServiceParameters.ILOE.SubscriptionStatus = userHasEnoughBalance
                    ? ILOESubscriptionStatus.INPROGRESS
                    : ILOESubscriptionStatus.PENDINGPAYMENT;

                await NavigateToAsync(NavigationKeys.ILOE.ILOEPolicyStatus, NavigationLink.Simple);
            }
            catch (Exception ex)
            {
                // This also catches the OperationCanceledException thrown when the user chooses to
                // unblock the card, so that path goes through the error handler and is logged as
                // "fail".
                await ErrorHandler.HandleErrorAsync(ex, cancellationToken);
                status = "fail";
            }
            finally
            {
                DecrementBusyCounter();

                var analyticsProperties = new Dictionary<string, string>
                {
                    ["payment_status"] = status,
                    ["payment_mode"] = NavigationServiceParameters.ILOE.SelectedPaymentOption?.Name,
                    ["MarketingPlatformName"] = Globals.MarketingPlatformName
                };
                EventTracker?.Log("unemployment_ins_pay_click", analyticsProperties);
            }
        }

        protected override string GetTitle() => LocalizationHelpers.GetString("ILOE_UnemploymentInsurance");

        protected override async Task StartAsync(CancellationToken cancellationToken)
        {
            await base.StartAsync(cancellationToken);

            // Continue is enabled only when a premium was chosen on the previous screen.
            CanContinue = NavigationServiceParameters.ILOE.SelectedPaymentOption != null;

            EventTracker?.Log(EventNames.ILOE.unemployment_ins_summary_screen_open);
        }

        /// <summary>
        /// Returns true only when balance details exist, the card status is neither Blocked nor
        /// HardBlocked (ignoring case) and the balance is at least the option's TotalAmount.
        /// </summary>
        private async Task<bool> AssertUserHasEnoughBalanceAsync(CancellationToken cancellationToken)
        {
            var cardBalanceDetails = await GetCardBalanceDetailsAsync(cancellationToken);
            if (cardBalanceDetails == null)
            {
                // The missing balance is reported to the user through the error handler before the
                // method returns false.
                await ErrorHandler.HandleErrorAsync("CardBalanceUnavailable", cancellationToken, null, true);

                return false;
            }

            var cardStatus = cardBalanceDetails.CardStatus;
            if (cardStatus.EqualsCI("Blocked") || cardStatus.EqualsCI("HardBlocked"))
            {
                var message = LocalizationHelpers.GetError("UnblockYourCard", true);
                var cancelButtonText = LocalizationHelpers.GetString("CTA_Cancel");
                var unblockCardButtonText = LocalizationHelpers.GetString("CTA_UnblockCard");
                // The dialog offers cancel and unblock card. Only an Ok response leaves for the
                // card screen; any other response falls through to false.
                var response = await _dialogService.ShowAsync(null, message, cancelButtonText, unblockCardButtonText, false, cancellationToken);
                if (response == DialogResponse.Ok)
                {
                    // Navigation happens inside the check; the cancellation stops the caller from
                    // posting the payment afterwards.
                    await NavigateToAsync(NavigationKeys.BlockCard, NavigationLink.Simple);
                    throw new OperationCanceledException();
                }

                return false;
            }

            // Only a strictly smaller balance fails, so a balance equal to the total counts as
            // enough.
            if (cardBalanceDetails.BalanceAmount < NavigationServiceParameters.ILOE.SelectedPaymentOption.TotalAmount)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Wraps the balance call so that any exception is logged to the tracker and becomes null,
        /// which the caller treats as an unavailable balance.
        /// </summary>
        private async Task<CardBalanceDetails> GetCardBalanceDetailsAsync(CancellationToken cancellationToken)
        {
            CardBalanceDetails cardBalanceDetails = null;

            try
            {
                cardBalanceDetails = await _usersService.GetCardBalanceDetailsAsync(false, cancellationToken);
            }
            catch (Exception ex)
            {
                await EventTracker?.ErrorAsync(ex);
                cardBalanceDetails = null;
            }

            return cardBalanceDetails;
        }
    }
}
