/*
 * Turns the card renewal data passed in through the navigation parameters into a dashboard card,
 * and opens the renewal FAQ when the card is tapped. StartAsync copies the info into
 * CardRenewalInfo, maps the dashboard card's Priority to a card status for an analytics event, and
 * then notifies the view. The command logs a click and navigates. CardRenewalInfo is set only in
 * StartAsync, so the view sees it only after that has run.
 */
using BelteZo.Base.Commands;
using BelteZo.Base.ErrorManagement;
using BelteZo.Base.Services.Helpers;
using BelteZo.Base.Utilities;
using BelteZo.Base.ViewModels;
using BelteZo.Base.ViewServices.Navigation;
using BelteZo.Models;
using BelteZo.Models.Api;
using BelteZo.Models.CardRenewal;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace BelteZo.Core.Modules.Dashboard.Cards
{
    public class ExpiringCardRenewalViewModel : ViewModelBase
    {
        public override string NavigationKey => "ExpiringCardRenewalSection";


        public IAsyncCommand NavigateNextToCardRenewalDetailsAsyncCommand { get; }


        public CardRenewalInfo CardRenewalInfo { get; private set; }

        public ExpiringCardRenewalViewModel(ITaskManagerFactory taskManagerFactory, INavigationService navigationService) : base(taskManagerFactory, navigationService)
        {
            NavigateNextToCardRenewalDetailsAsyncCommand = Command.Async(ExecuteNavigateNextToCardRenewalDetailsCommandAsync);


        }
        protected override async Task StartAsync(CancellationToken cancellationToken)
        {
            await base.StartAsync(cancellationToken);

            // With no renewal info the method returns before any logging or change notification,
            // so CardRenewalInfo keeps whatever value it had.
            if (NavigationServiceParameters.CardRenewal.cardRenewalInfo == null) return;

            CardRenewalInfo = NavigationServiceParameters.CardRenewal.cardRenewalInfo;

            string renewalStatus = string.Empty;
            // The null-conditional chain makes a missing info, card or Priority count as blank, so
            // the event is logged only when Priority has text.
            if (string.IsNullOrWhiteSpace(CardRenewalInfo?.DashboardInfoCard?.Priority).Equals(false))
            {
                // Priority is compared to the CardRenewalStatus names: Projected is reported as
                // Active, Expired as Blocked and Inactive as Issued. Any other value leaves
                // card_status as an empty string.
                if (CardRenewalInfo.DashboardInfoCard.Priority.EqualsCI(CardRenewalStatus.Projected.ToString()))
                {
                    renewalStatus = CardStatuses.Active;
                }
                else if (CardRenewalInfo.DashboardInfoCard.Priority.EqualsCI(CardRenewalStatus.Expired.ToString()))
                {
                    renewalStatus = CardStatuses.Blocked;
                }
                else if (CardRenewalInfo.DashboardInfoCard.Priority.EqualsCI(CardRenewalStatus.Inactive.ToString()))
                {
                    renewalStatus = CardStatuses.Issued;
                }

                Dictionary<string, string> dictionary = new()
                {
                    {"card_status", renewalStatus ?? string.Empty},
                };
                EventTracker?.Log("Expiry_dashboard_card", dictionary);

            }
            // Raised whether or not the event was logged, as long as renewal info was present.
            RaisePropertyChanged(nameof(CardRenewalInfo));
        }

        private async Task ExecuteNavigateNextToCardRenewalDetailsCommandAsync()
        {
            EventTracker?.Log("Expiry_dashboard_card_click");

            await NavigateToAsync("CardRenewalFAQ", NavigationLink.Simple);

        }
    }
}
