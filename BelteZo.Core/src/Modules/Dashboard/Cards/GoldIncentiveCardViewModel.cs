/*
 * Backs the gold incentive dashboard banner. On start it reads the user profile from the users
 * service cache and exposes the nationality to the view. When the gold incentive flag is on, its
 * call to action logs a banner click and follows the money transfer deep link. It logs the same
 * click event as the free transfer expiry card and differs only in the flag it checks and the
 * BannerName it sends.
 */
using BelteZo.Base.ErrorManagement;
using BelteZo.Base.Services.Helpers;
using BelteZo.Base.Utilities;
using BelteZo.Base.ViewModels;
using BelteZo.Base.ViewServices.Navigation;
using BelteZo.Core.Services.DeepLinking;
using BelteZo.Core.Services.Users;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace BelteZo.Core.Modules.Dashboard.Cards
{
    public class GoldIncentiveCardViewModel : ViewModelBase
    {
        private readonly IUsersService _usersService;
        private readonly IDeepLinkingService _deepLinkingService;

        public string UserNationality { get; private set; }

        public override string NavigationKey => "DashboardCardsGoldIncentive";

        public GoldIncentiveCardViewModel(
            ITaskManagerFactory taskManagerFactory,
            INavigationService navigationService,
            IUsersService usersService,
            IDeepLinkingService deepLinkingService
            ) : base(taskManagerFactory, navigationService)
        {
            _usersService = usersService;
            _deepLinkingService = deepLinkingService;
        }

        protected override async Task StartAsync(CancellationToken cancellationToken)
        {
            // The try also covers base.StartAsync, so a failure there or in the profile read,
            // cancellation included, is reported to EventTracker.ErrorAsync and not thrown to the
            // caller.
            try
            {
                await base.StartAsync(cancellationToken);
                var profile = await _usersService.GetUserProfileFromCacheAsync(cancellationToken);
                // A null profile leaves UserNationality null, and the property change is still
                // raised.
                UserNationality = profile?.Nationality;
                RaisePropertyChanged(nameof(UserNationality));
            }
            catch (Exception e)
            {
                await EventTracker.ErrorAsync(e);
            }
        }

        /// <summary>
        /// to be called when we're about to navigate somewhere through a CTA.
        /// </summary>
        protected override async Task ExecuteContinueCommandAsync(CancellationToken cancellationToken)
        {
            if (!Globals.MoneyTransfer.IsGoldIncentiveEnabled) return;

            var data = new Dictionary<string, string>
            {
                ["ScreenName"] = NavigationKey,
                ["BannerName"] = "GoldIncentiveAcquisition"
            };
            EventTracker?.Log("v3_dashboard_banner_click", data);

            // As on the free transfer card, CancellationToken.None means the command's token does
            // not stop the deep link handling.
            await _deepLinkingService?.HandleDeepLinkAsync("/moneytransfer", CancellationToken.None, new DeepLinkFallbackBehaviour()
            {
                ShowError = true,
                NavigateTo = string.Empty,
            });
        }
    }
}
