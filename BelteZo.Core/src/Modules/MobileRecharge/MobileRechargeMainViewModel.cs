using BelteZo.Base.Services.Essentials;
using BelteZo.Base.Services.Helpers;
using System;
using System.Threading;
using System.Threading.Tasks;
using BelteZo.Base.Utilities;
using BelteZo.Base.ViewModels;
using BelteZo.Base.ViewServices.Navigation;
using BelteZo.Localization;

namespace BelteZo.Core.Modules.MobileRecharge
{
    /// <summary>
    /// MobileRechargeMainViewModel class
    /// </summary>
    public class MobileRechargeMainViewModel : ViewModelBase
	{
        private readonly IRemoteConfigurationService _remoteConfigurationService;

        /// <summary>
        /// Gets the ViewModel navigation key
        /// </summary>
        public override string NavigationKey => "MobileRechargeMain";

        /// <summary> Gets a value indicating whether gets and sets the value of the Enable Mobile Recharge Beneficiaries V2 flag</summary>
        public bool EnableMobileRechargeBeneficiariesV2 { get; private set; }

        #region Ctor
        /// <summary>
        /// MobileRechargeMainViewModel ctor.
        /// </summary>
        /// <param name="taskManagerFactory">The task manager factory.</param>
        /// <param name="navigationService">The navigation service.</param>
        /// <param name="remoteConfigurationService">The Firebase remote configuration service</param>
        public MobileRechargeMainViewModel(ITaskManagerFactory taskManagerFactory,
            INavigationService navigationService,
            IRemoteConfigurationService remoteConfigurationService)
            : base(taskManagerFactory, navigationService)
        {
            _remoteConfigurationService = remoteConfigurationService;
        }
        #endregion

        #region Overridden methods
        /// <summary>
        /// Gets the title of the screen
        /// </summary>
        protected override string GetTitle()
        {
            return LocalizationHelpers.GetString("MobileRecharge");
        }

        /// <summary>
        /// Handles a go back event from the hardware back buttons.
        /// </summary>
        protected override Task ExecuteGoBackCommandAsync()
        {
            // Hardware back is consumed on this screen: returning a completed task with no
            // navigation leaves the user on the main top-up page.
            return Task.CompletedTask;
        }

        /// <summary>
        /// Starts the life cycle for the first time.
        /// NOTE: this function will be called only once.
        /// </summary>
        /// <param name="cancellationToken">
        /// Cancellation token which may be signaled if the start runs for too
        /// long or the app decides to stop before the start is finished.
        /// </param>
        protected override async Task StartAsync(CancellationToken cancellationToken)
        {
            // Waits for the base start to finish first, so the flag is set after whatever the base
            // class prepares during start.
            await base.StartAsync(cancellationToken);
            // The second argument of GetKey is passed as true; what it changes about the key name
            // is decided inside FirebaseRemoteConfiguration.
            var enableMobileRechargeBeneficiariesV2Key = FirebaseRemoteConfiguration.GetKey("enable_mobile_recharge_beneficiaries_V2", true);
            // The service is null-conditional here, but awaiting a null task throws, so a missing
            // service ends the start with an exception instead of using the false default.
            EnableMobileRechargeBeneficiariesV2 = await _remoteConfigurationService?.GetBooleanAsync(enableMobileRechargeBeneficiariesV2Key, false);
            // The property has a private setter with no change notification of its own, so
            // bindings only see the new value after this explicit raise.
            RaisePropertyChanged(nameof(EnableMobileRechargeBeneficiariesV2));
        }
        #endregion
    }
}
