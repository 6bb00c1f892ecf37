/*
 * Shows the result screen after an unemployment insurance purchase and decides where Continue
 * leads. On start it reads the subscription passed under the "Subscription" navigation parameter,
 * publishes it to the view and then removes the parameter. Continue opens an external profile page
 * for one retry case; otherwise it returns to the dashboard.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using BelteZo.Base.Services.Helpers;
using BelteZo.Base.Services.Essentials;
using BelteZo.Base.Utilities;
using BelteZo.Base.ViewModels;
using BelteZo.Base.ViewServices;
using BelteZo.Base.ViewServices.Navigation;
using BelteZo.Models;
using BelteZo.Models.Api;
using BelteZo.Models.Consts;
using BelteZo.Models.ILOE;
using BelteZo.Models.ILOE.ILOEOld;
using BelteZo.Models.Navigation;
using BelteZo.Base.Monitoring;

namespace BelteZo.Core.Modules.ILOE
{
    public class ILOEPolicyStatusViewModel : ViewModelBase
    {
        private readonly IPlatformService _platformService;
        private readonly IRemoteConfigurationService _remoteConfigurationService;

        public ILOESubscriptionStatus SubscriptionStatus { get; private set; }
        public ILOEOldSubscription Subscription { get; private set; }
        public override string NavigationKey => NavigationKeys.ILOE.ILOEPolicyStatus;

        public ILOEPolicyStatusViewModel(ITaskManagerFactory taskManagerFactory, INavigationService navigationService, IPlatformService platformService, IRemoteConfigurationService remoteConfigurationService) : base(taskManagerFactory, navigationService)
        {
            CanContinue = true;
            _platformService = platformService;
            _remoteConfigurationService = remoteConfigurationService;
        }

        protected override async Task StartAsync(CancellationToken cancellationToken)
        {
            await base.StartAsync(cancellationToken);

            EventTracker?.Log(EventNames.ILOE.unemployment_ins_success_screen_open);

            // Reading and then deleting consumes the parameter once. RaisePropertyChanged is
            // needed because Subscription is a plain auto-property that raises no change notice.
            Subscription = NavigationService.GetParameter<ILOEOldSubscription>("Subscription");
            RaisePropertyChanged(nameof(Subscription));
            NavigationService.DeleteParameter("Subscription");
        }

        protected override async Task ExecuteContinueCommandAsync(CancellationToken cancellationToken)
        {
            // Both checks ignore case, so a status of "retrying" with the reason "WorkerNotFound"
            // also takes this branch. That path logs no dashboard event and does not navigate.
            if (Subscription != null && Subscription.SubscriptionStatus.EqualsCI("RETRYING") && Subscription.RetryReason.EqualsCI("WORKERNOTFOUND"))
            {
                await GoToMinistryWebsiteAsync();
                return;
            }

            EventTracker?.Log(EventNames.ILOE.unemployment_ins_gotodashboard_click);

            // Uses NavigationLink.Root, unlike the Simple links used by the other screens in this
            // flow.
            await NavigateToAsync(NavigationKeys.Dashboard, NavigationLink.Root);
        }

        private async Task GoToMinistryWebsiteAsync()
        {
            // The URL is read from remote configuration at click time. A blank or whitespace value
            // opens nothing, and Continue then has no visible effect.
            var key = FirebaseRemoteConfiguration.GetKey("iloe_ministry_profile_url");
            var url = await _remoteConfigurationService?.GetStringAsync(key);
            if (!string.IsNullOrWhiteSpace(url))
            {
                await _platformService?.OpenUrlAsync(url);
            }
        }
    }
}
