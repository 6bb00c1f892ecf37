/*
 * Lists the user's automatic recharge bundles and starts the deactivation flow for one of them.
 * StartAsync copies the bundles and their videos out of the shared navigation parameters. The
 * deactivate command stores the chosen bundle there before opening the video screen, which reads
 * both values back. Going back sets the shared tab to History first.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using BelteZo.Base.Commands;
using BelteZo.Base.ErrorManagement;
using BelteZo.Base.Utilities;
using BelteZo.Base.ViewModels;
using BelteZo.Base.ViewServices;
using BelteZo.Base.ViewServices.Navigation;
using BelteZo.Localization;
using BelteZo.Models;
using BelteZo.Models.Api;
using BelteZo.Models.Consts;

namespace BelteZo.Core.Modules.MobileRecharge.AutomaticRechargesDeactivation
{
    public class MobileRechargeAutoRenewalBundlesViewModel : ViewModelBase
    {
        private IReadOnlyList<MobileRechargeRenewalsBundle> _autoRenewalBundles;
        public IReadOnlyList<MobileRechargeRenewalsBundle> AutoRenewalBundles
        {
            get { return _autoRenewalBundles; }
            private set { Set(ref _autoRenewalBundles, value); }
        }

        public IAsyncCommand<MobileRechargeRenewalsBundle> DeactivatePackAsyncCommand;

        public override string NavigationKey => "AutomaticRechargeBundles";

        public MobileRechargeAutoRenewalBundlesViewModel(ITaskManagerFactory taskManagerFactory,
            INavigationService navigationService)
            : base(taskManagerFactory, navigationService)
        {
            DeactivatePackAsyncCommand = Command<MobileRechargeRenewalsBundle>.Async(ExecuteDeactivatePackCommandAsync);
        }

        /// <summary>
        /// The tab is set before the base back navigation, so the shared value is already History
        /// when the previous screen shows.
        /// </summary>
        protected override Task ExecuteGoBackCommandAsync()
        {
            NavigationServiceParameters.MobileRecharge.SelectedTopTab = MobileRechargeMainTabs.History;
            return base.ExecuteGoBackCommandAsync();
        }

        protected override async Task StartAsync(CancellationToken cancellationToken)
        {
            EventTracker?.Log("v2_recharge_history_screen_open");

            // Starts from an empty list, so the list stays empty when no renewal details were
            // passed.
            _autoRenewalBundles = new List<MobileRechargeRenewalsBundle>();

            var autoRenewalDetails = NavigationServiceParameters.MobileRecharge.MRAutoRenewalBundleDetails;
            if (autoRenewalDetails != null)
            {
                AutoRenewalBundles = autoRenewalDetails?.MobileRechargeRenewalsDetails;

                // Reset culture value
                LocalizationHelpers.CurrentVideoCulture = null;

                // The video screen reads this list in its StartAsync; the list is written only
                // when details exist, so otherwise an earlier value stays.
                NavigationServiceParameters.MobileRecharge.MRAutoRenewalVideoDetails = autoRenewalDetails?.MobileRechargeRenewalsVideos;
            }
        }

        private async Task ExecuteDeactivatePackCommandAsync(MobileRechargeRenewalsBundle mobileRechargeRenewalsBundle)
        {
            // The video screen reads this back when the user confirms; a null bundle there ends
            // that command without a service call.
            NavigationServiceParameters.MobileRecharge.MRAutoRenewalSelectedBundle = mobileRechargeRenewalsBundle;
            EventTracker?.Log("v2_recharge_auto_renewal_deactivate_click");

            // The video screen is pushed on top of this one.
            await NavigateToAsync("DeactivateRechargeBundleVideo", NavigationLink.Simple);
        }
    }
}
