/*
 * Shows the donation campaigns from the donations service and hands the picked campaign on to the
 * amount screen. StartAsync runs the base start, logs a screen-open event, then fills Donations. A
 * load failure goes to the error handler, and the Donations change is raised either way. Selecting
 * a campaign logs its title and permit number, stores it in the shared navigation parameters, then
 * navigates to "DonationAmount".
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Threading;
using System.Threading.Tasks;
using BelteZo.Base.ViewModels;
using BelteZo.Base.Utilities;
using BelteZo.Base.ViewServices.Navigation;
using BelteZo.Localization;
using System;
using BelteZo.Base.ErrorManagement;
using BelteZo.Base.Commands;
using BelteZo.Models.Donations;
using BelteZo.Core.Services.Donations;
using BelteZo.Models;

namespace BelteZo.Core.Modules.Donations
{
    public class DonationsViewModel : ViewModelBase
    {
        private readonly IDonationsService _donationsService;

        /// <summary>
        /// Bound by the view to a campaign row; it runs ExecuteSelectCampaignCommandAsync with the
        /// tapped Donation.
        /// </summary>
        public readonly IAsyncCommand<Donation> SelectCampaignAsyncCommand;
        
        public override string NavigationKey => "Donations";

        public IReadOnlyList<Donation> Donations { get; private set; }

        [SuppressMessage("ReSharper", "RedundantAssignment")]
        public DonationsViewModel(
            ITaskManagerFactory taskManagerFactory,
            INavigationService navigationService,
            IDonationsService donationsService)
            : base(taskManagerFactory, navigationService)
        {
            _donationsService = donationsService;

            SelectCampaignAsyncCommand = Command<Donation>
                .Async(ExecuteSelectCampaignCommandAsync);
        }

        /// <summary>
        /// Back goes to the dashboard, which opens as the new root, instead of popping.
        /// </summary>
        protected override async Task ExecuteGoBackCommandAsync()
        {
            await NavigateToAsync("Dashboard", NavigationLink.Simple);
        }

        protected override string GetTitle() =>
            LocalizationHelpers.GetString("DonationCampaigns_Title");

        protected override async Task StartAsync(CancellationToken cancellationToken)
        {
            await base.StartAsync(cancellationToken);

            EventTracker?.Log("donation_campaigns_screen_open");

            await GetDonationCampaignsAsync(cancellationToken);
        }

        private async Task GetDonationCampaignsAsync(CancellationToken cancellationToken)
        {
            try
            {
                // On failure the assignment never happens, so Donations keeps its previous value,
                // which is null on the first start.
                Donations = await _donationsService.GetDonationCampaignsAsync(cancellationToken);
            }
            catch (Exception e)
            {
                await ErrorHandler.HandleErrorAsync(e, cancellationToken);
            }
            finally
            {
                // Raised in finally so the view refreshes after both a successful load and a
                // handled error.
                RaisePropertyChanged(nameof(Donations));
            }
        }

        private async Task ExecuteSelectCampaignCommandAsync(Donation donation)
        {
            // The null-conditionals let a null donation through, logging null values instead of
            // throwing.
            var eventParameters = new Dictionary<string, string>
            {
                ["campaign_selected"] = donation?.Title,
                ["permit_number"] = donation?.PermitNumber
            };

            EventTracker.Log("donation_campaign_click", eventParameters);

            // The campaign goes to the next screen through this shared parameter rather than as a
            // navigation argument, so it is set before navigating.
            NavigationServiceParameters.Donations.DonationCampaign = donation;

            await NavigateToAsync("DonationAmount", BelteZo.Base.ViewServices.Navigation.NavigationLink.Simple);
        }
    }
}
