/*
 * Drives the buy-now-pay-later order summary screen: on start it reads the selected product from
 * Market, logs an open event naming its highlighted details, and enables Continue when the first
 * installment has an amount. Continue checks that installment against the card's balance and
 * status, posts an order without a delivery address, stores the result on Market and moves on to
 * the delivery form. Card balance details are fetched once, on the first Continue that needs them,
 * and then reused. Every Continue that gets past the busy check logs a pay event with its outcome.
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
using BelteZo.Core.Services.BNPL;
using BelteZo.Core.Services.Users;
using BelteZo.Localization;
using BelteZo.Models.Api;
using BelteZo.Models.BNPL;
using BelteZo.Models.Consts;
using static BelteZo.Models.NavigationServiceParameters;

namespace BelteZo.Core.Modules.BNPL;

public class BNPLOrderSummaryViewModel : ViewModelBase
{
    private readonly IBNPLService _bnplService;
    private readonly IUsersService _userService;
    private readonly IDialogService _dialogService;

    /// <summary>
    /// Set in StartAsync, then read by the Continue flow and by both analytics events.
    /// </summary>
    private BNPLProduct _selectedProduct;
    /// <summary>
    /// Stays null until the first balance check; a failed fetch leaves it null, so the next
    /// Continue fetches again.
    /// </summary>
    private CardBalanceDetails _cardBalanceDetails;

    public override string NavigationKey => "BNPLOrderSummary";

    public BNPLOrderSummaryViewModel(
        ITaskManagerFactory taskManagerFactory,
        INavigationService navigationService,
        IBNPLService bnplService,
        IUsersService usersService,
        IDialogService dialogService) : base(taskManagerFactory, navigationService)
    {
        _bnplService = bnplService;
        _userService = usersService;
        _dialogService = dialogService;
    }

    protected override async Task StartAsync(CancellationToken cancellationToken)
    {
        _selectedProduct = Market.SelectedMarketProduct;

        List<string> productHighlight = null;
        var productDetails = _selectedProduct?.PhoneDetails;
        if (productDetails.Any())
        {
            foreach (var detail in productDetails)
            {
                if (detail.IsHighlighted)
                {
                    // The list is created only when the first highlighted detail appears.
                    productHighlight ??= [];
                    productHighlight.Add(detail.Value);
                }
            }
        }

        // Highlighted values "A" and "B" give the product name "A B".
        var productName = productHighlight.Any() ? string.Join(" ", productHighlight) : string.Empty;

        var parameters = new Dictionary<string, string>
        {
            ["product_name"] = productName
        };

        EventTracker.Log("bnpl_orderdetailsscreen_open", parameters);

        await base.StartAsync(cancellationToken);

        // Set after the base start completes; true only when the first installment carries an
        // amount.
        CanContinue = _selectedProduct?.Installments?.First()?.InstallmentAmount != null;
    }

    protected override string GetTitle() => LocalizationHelpers.GetString("BNPL_OrderDetails");

    protected override async Task ExecuteContinueCommandAsync(CancellationToken cancellationToken)
    {
        // Ignores repeat taps while a previous Continue or fetch still holds the busy counter.
        if (IsBusy)
        {
            return;
        }

        var success = false;

        try
        {
            // Incremented inside the try so that the finally block always pairs it with a
            // decrement, early returns included.
            IncrementBusyCounter();

            var installment = _selectedProduct?.Installments?.First();
            if (installment is null)
            {
                return;
            }

            var addToCartAmount = installment.InstallmentAmount;
            if (addToCartAmount is null)
            {
                await _dialogService.ShowAsync(LocalizationHelpers.GetError("Generic"), LocalizationHelpers.GetString("CTA_OkGotIt"), cancellationToken);
                return;
            }

            // The balance check shows its own dialog or error, so a false result just stops here.
            var hasEnoughBalance = await AssertUserHasEnoughBalanceAsync(addToCartAmount.Amount, cancellationToken);
            if (!hasEnoughBalance)
            {
                return;
            }

            BNPLOrderWithoutAddress bnplOrderWithoutAddress = await _bnplService.PostOrderWithoutAddressAsync(_selectedProduct.ProductId, cancellationToken);
            // Stored before the OrderId check, so a response without an id still replaces any
            // earlier order.
            Market.MarketOrderNoDeliveryAddress = bnplOrderWithoutAddress;
            if (!string.IsNullOrWhiteSpace(bnplOrderWithoutAddress?.OrderId))
            {
                success = true;
                await NavigateToAsync("BNPLDeliveryForm", NavigationLink.Simple);
            }
            else
            {
                string message = LocalizationHelpers.GetError("Generic");
                string buttonText = LocalizationHelpers.GetString("CTA_OkGotIt");
                await _dialogService.ShowAsync(message, buttonText, cancellationToken);
            }
        }
        catch (Exception ex)
        {
            success = false;
            // Cleared so that later screens do not pick up an order from an attempt that threw.
            Market.MarketOrderNoDeliveryAddress = null;
            await ErrorHandler.HandleErrorAsync(ex, cancellationToken);
        }
        finally
        {
            // Runs on every exit, so early returns such as a missing installment or too low a
            // balance log "fail"; user_balance is null when balance details were never loaded.
            var parameters = new Dictionary<string, string>
            {
                ["Status"] = success ? "success" : "fail",
                ["user_balance"] = _cardBalanceDetails?.BalanceAmount.ToString(),
                ["txn_amount"] = _selectedProduct?.Installments?.First()?.InstallmentAmount?.Amount.ToString()
            };
            EventTracker.Log("bnpl_orderdetailsscreen_pay", parameters);

            DecrementBusyCounter();
        }
    }

    private async Task<bool> AssertUserHasEnoughBalanceAsync(decimal neededAmount, CancellationToken cancellationToken)
    {
        if (_cardBalanceDetails is null)
        {
            _cardBalanceDetails = await GetCardBalanceDetailsAsync(cancellationToken);
        }

        string cardStatus = _cardBalanceDetails?.CardStatus;
        // A Blocked or HardBlocked card stops the order before any balance comparison.
        if (cardStatus.EqualsCI("Blocked") || cardStatus.EqualsCI("HardBlocked"))
        {
            string message = LocalizationHelpers.GetError("UnblockYourCard");
            string cancelButton = LocalizationHelpers.GetString("CTA_Cancel");
            string blockCardButton = LocalizationHelpers.GetString("CTA_UnblockCard");
            var response = await _dialogService.ShowAsync(null, message, cancelButton, blockCardButton, false, cancellationToken);

            // Ok is the response for the unblock button, which opens the card-blocking screen.
            if (response == DialogResponse.Ok)
            {
                await NavigateToAsync("BlockCard", NavigationLink.Simple);
            }

            // False either way, so no order is posted while the card is blocked.
            return false;
        }

        // A balance of 40 against an installment of 50 raises InsufficientBalance. When the
        // details are null, the lifted comparison is false and the method goes on to return true.
        if (_cardBalanceDetails?.BalanceAmount < neededAmount)
        {
            await ErrorHandler.HandleErrorAsync("InsufficientBalance", cancellationToken);
            return false;
        }

        return true;
    }

    private async Task<CardBalanceDetails> GetCardBalanceDetailsAsync(CancellationToken cancellationToken)
    {
        CardBalanceDetails cardBalanceDetails = null;

        try
        {
            // This adds a second busy count on top of the one Continue already holds, and the
            // finally block releases it.
            IncrementBusyCounter();
            cardBalanceDetails = await _userService.GetCardBalanceDetailsAsync(false, cancellationToken);
        }
        catch (Exception ex)
        {
            // A fetch failure is only logged, and the caller then receives null instead of an
            // exception.
            await EventTracker?.ErrorAsync(ex);
            cardBalanceDetails = null;
        }
        finally
        {
            DecrementBusyCounter();
        }

        return cardBalanceDetails;
    }
}
