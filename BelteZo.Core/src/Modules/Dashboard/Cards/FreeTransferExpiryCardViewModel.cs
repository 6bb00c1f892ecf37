/*
 * Backs a dashboard banner about free transfer expiry. When its call to action runs and the free
 * transfer expiry flag is on, it logs a banner click and hands the money transfer deep link to the
 * deep linking service.
 */
using BelteZo.Base.ErrorManagement;
using BelteZo.Base.Services.Helpers;
using BelteZo.Base.Utilities;
using BelteZo.Base.ViewModels;
using BelteZo.Base.ViewServices.Navigation;
using BelteZo.Core.Services.DeepLinking;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace BelteZo.Core.Modules.Dashboard.Cards
{
    public class FreeTransferExpiryCardViewModel : ViewModelBase
    {
        private readonly IDeepLinkingService _deepLinkingService;

        public override string NavigationKey => "DashboardCardsFreeTransferExpiry";

        public DateTime? FreeTransferExpiryDate { get; private set; }

        public FreeTransferExpiryCardViewModel(
            ITaskManagerFactory taskManagerFactory,
            INavigationService navigationService,
            IDeepLinkingService deepLinkingService
            ) : base(taskManagerFactory, navigationService)
        {
            _deepLinkingService = deepLinkingService;
        }

        /// <summary>
        /// to be called when CTA is clicked.
        /// </summary>
        protected override async Task ExecuteContinueCommandAsync(CancellationToken cancellationToken)
        {
            // With the flag off, the click is neither logged nor followed.
            if (!Globals.MoneyTransfer.IsFreeTransferExpiryEnabled) return;

            var data = new Dictionary<string, string>
            {
                ["ScreenName"] = NavigationKey,
                ["BannerName"] = "FreeTransferExpiry"
            };
            // ScreenName comes from NavigationKey, so it is sent as
            // DashboardCardsFreeTransferExpiry.
            EventTracker?.Log("v3_dashboard_banner_click", data);

            // CancellationToken.None is passed instead of the command's token, so cancelling the
            // command does not cancel the deep link handling. The fallback asks for an error to be
            // shown and gives an empty NavigateTo.
            await _deepLinkingService?.HandleDeepLinkAsync("/moneytransfer", CancellationToken.None, new DeepLinkFallbackBehaviour()
            {
                ShowError = true,
                NavigateTo = string.Empty,
            });
        }
    }
}
