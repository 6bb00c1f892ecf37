/*
 * Shows the card renewal FAQ from renewal info that earlier screens placed in the navigation
 * parameters, and logs which card status the renewal priority maps to. Its command starts the new
 * card activation wizard using the cached user profile.
 */
using BelteZo.Base.Commands;
using BelteZo.Base.Services.Helpers;
using BelteZo.Base.Utilities;
using BelteZo.Base.ViewModels;
using BelteZo.Base.ViewServices.Navigation;
using BelteZo.Core.Services.Users;
using BelteZo.Localization;
using BelteZo.Models;
using BelteZo.Models.Api;
using BelteZo.Models.CardRenewal;
using BelteZo.Models.Consts;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace BelteZo.Core.Modules.Dashboard.Cards
{
    public class CardRenewalFAQViewModel : ViewModelBase
    {
        private readonly IUsersService _usersService;
        public CardRenewalInfo CardRenewalInfo { get; private set; }
        public IAsyncCommand ActivateCardAsyncCommand { get; }
        public override string NavigationKey => "CardRenewalFAQ";
        protected override string GetTitle()
        {
            return LocalizationHelpers.GetString("ExpiryCardFAQ_Title");
        }
        public CardRenewalFAQViewModel(ITaskManagerFactory taskManagerFactory, INavigationService navigationService, IUsersService usersService) : base(taskManagerFactory, navigationService)
        {
            _usersService = usersService;
            ActivateCardAsyncCommand = Command.Async(ExecuteActivateCardAsyncCommand);
        }
        protected override async Task StartAsync(CancellationToken cancellationToken)
        {
            await base.StartAsync(cancellationToken);
            // When no renewal info was passed in, the screen keeps its current state and logs
            // nothing.
            if (NavigationServiceParameters.CardRenewal.cardRenewalInfo == null)
            {
                return;
            }
            CardRenewalInfo = NavigationServiceParameters.CardRenewal.cardRenewalInfo;
            string cardStatus = string.Empty;
            // The screen-open event is logged only when a priority is present; the priority is
            // matched without regard to case against the renewal status names.
            if (string.IsNullOrWhiteSpace(CardRenewalInfo?.DashboardInfoCard?.Priority).Equals(false))
            {
                // Expired maps to Blocked, Inactive maps to Issued and Projected maps to Active;
                // any other priority leaves an empty status in the event.
                if (StringsHelpers.EqualsCI(CardRenewalInfo.DashboardInfoCard.Priority, CardRenewalStatus.Expired.ToString()))
                {
                    cardStatus = CardStatuses.Blocked;
                }
                else if (StringsHelpers.EqualsCI(CardRenewalInfo.DashboardInfoCard.Priority, CardRenewalStatus.Inactive.ToString()))
                {
                    cardStatus = CardStatuses.Issued;
                }
                else if (StringsHelpers.EqualsCI(CardRenewalInfo.DashboardInfoCard.Priority, CardRenewalStatus.Projected.ToString()))
                {
                    cardStatus = CardStatuses.Active;
                }
                var parameters = new Dictionary<string, string>
                {
                    { "card_status", cardStatus ?? string.Empty},
                };
                EventTracker?.Log("Expiry_card_status_screen_open", parameters);
            }
            // Raised here because the auto-property's private setter sends no change notification.
            RaisePropertyChanged(nameof(CardRenewalInfo));
        }
        private async Task ExecuteActivateCardAsyncCommand()
        {
            // Reads the profile from cache through the task manager, which supplies the
            // cancellation token.
            var profile = await TaskManager.ExecuteWithCancellationToken((ct) => _usersService.GetUserProfileFromCacheAsync(ct));
            EventTracker?.Log("Expiry_card_status_screen_CTA_click");
            // The click is logged even without a profile, but navigation happens only when there
            // is one; the wizard flow and plastic type are set first so they are in place for the
            // card number screen.
            if (profile != null)
            {
                NavigationServiceParameters.WizardFlow = "ActivateNewCard";
                NavigationServiceParameters.CardPlasticType = profile.CardPlasticType;
                await NavigateToAsync("CardNumberV2", NavigationLink.Simple);
            }
        }
    }
}
