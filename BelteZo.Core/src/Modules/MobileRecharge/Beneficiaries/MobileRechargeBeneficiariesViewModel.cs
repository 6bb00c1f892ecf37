/*
 * Drives the mobile recharge beneficiaries screen. On start it sets the four recharge methods,
 * reads the account status from the cached user profile, loads the saved beneficiaries, runs a
 * refresh and, if a remote configuration flag is on, loads a promotion. Selecting a saved
 * beneficiary, or choosing a method to add one, clears the shared mobile recharge navigation
 * parameters, logs an analytics event, sets the method type and navigation parameters, and then
 * navigates to the matching screen. International selections first query the last transaction
 * status, and may delete the beneficiary and route to operator selection instead. A busy counter
 * brackets loading and navigation work.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using BelteZo.Base;
using BelteZo.Base.Commands;
using BelteZo.Base.ErrorManagement;
using BelteZo.Base.ViewModels;
using BelteZo.Base.ViewServices.Navigation;
using BelteZo.Core.Helpers;
using BelteZo.Core.Services.MobileRecharge;
using BelteZo.Core.Services.Users;
using BelteZo.Models;
using BelteZo.Models.Api;
using BelteZo.Models.MobileRecharge;
using BelteZo.Base.Services.Essentials;
using BelteZo.Base.Services.Helpers;
using BelteZo.Base.Utilities;
using Globals = BelteZo.Base.Services.Helpers.Globals;

namespace BelteZo.Core.Modules.MobileRecharge.Beneficiaries
{
    public class MobileRechargeBeneficiariesViewModel : ViewModelBase
    {
        #region Private Members

        private readonly IMobileRechargeService _mobileRechargeService;
        private readonly IUsersService _userService;
        private readonly IRemoteConfigurationService _remoteConfigurationService; 
        /// <summary>
        /// Read once in StartAsync from the cached profile and used only as the "Account Status"
        /// event attribute. It stays null when no profile is cached, and the logging methods then
        /// send an empty string.
        /// </summary>
        private string _emiratesIdStatus;
        /// <summary>
        /// Besides being bound to the view, this list is handed on as the Beneficiaries navigation
        /// parameter to the add and international flows.
        /// </summary>
        private IReadOnlyList<MobileRechargeBeneficiary> _beneficiaries;
        /// <summary>
        /// Each value must match a case in ExecuteAddBeneficiaryCommandAsync, or choosing it
        /// navigates nowhere.
        /// </summary>
        private IReadOnlyList<string> _rechargeMethods;

        #endregion

        #region Publis Properties

        public override string NavigationKey => "MobileRechargeBeneficiaries";
        public IAsyncCommand RefreshAsyncCommand { get; }
        /// <summary>
        /// The setter does not go through Set, so GetMobileRechargePromotionAsync raises the change
        /// notification itself.
        /// </summary>
        public MobileRechargePromotion Promotion { get; private set; }

        public IReadOnlyList<MobileRechargeBeneficiary> Beneficiaries
        {
            get => _beneficiaries;
            private set => Set(ref _beneficiaries, value);
        }

        public IReadOnlyList<string> RechargeMethods
        {
            get => _rechargeMethods;
            private set => Set(ref _rechargeMethods, value);
        }

        public IAsyncCommand<MobileRechargeBeneficiary> SelectBeneficiaryAsyncCommand { get; }
        public IAsyncCommand<string> AddBeneficiaryAsyncCommand { get; }

        #endregion

        #region Constructors

        public MobileRechargeBeneficiariesViewModel(ITaskManagerFactory taskManagerFactory,
            INavigationService navigationService,
            IMobileRechargeService mobileRechargeService,
            IUsersService usersService, 
            IRemoteConfigurationService remoteConfigurationsService)
            : base(taskManagerFactory, navigationService)
        {
            _mobileRechargeService = mobileRechargeService;
            _userService = usersService;

            SelectBeneficiaryAsyncCommand = Command<MobileRechargeBeneficiary>.Async(ExecuteSelectBeneficiaryCommandAsync);
            AddBeneficiaryAsyncCommand = Command<string>.Async(ExecuteAddBeneficiaryCommandAsync);
            RefreshAsyncCommand = Command.Async(RefreshAsync);
            _remoteConfigurationService = remoteConfigurationsService;
        }

        #endregion

        #region Protected Methods

        /// <summary>
        /// Order matters here. The account status is read before any command can log events, and
        /// the beneficiaries load before the refresh and promotion steps. The screen-open event is
        /// logged last, from the promotion step.
        /// </summary>
        protected override async Task StartAsync(CancellationToken cancellationToken)
        {
            await base.StartAsync(cancellationToken);

            SetRechargeMethods();

            UserProfile userProfile =
                await _userService.GetUserProfileFromCacheAsync(cancellationToken);
            _emiratesIdStatus = userProfile?.EmiratesIdStatus;

            await GetBeneficiariesAsync(cancellationToken);

            // GetBeneficiariesAsync has already released its busy count by now, so only other busy
            // work can make this refresh return early.
            await RefreshAsyncCommand?.ExecuteAsync();
            await GetMobileRechargePromotionAsync(cancellationToken);
        }

        async Task GetMobileRechargePromotionAsync(CancellationToken cancellationToken)
        {
            try
            {
                string promoKey = FirebaseRemoteConfiguration.GetKey("enable_mobile_recharge_promotion", true);

                // Promotion is fetched only when the flag reads true. Otherwise it keeps its
                // current value, which is null on the first start.
                if (await _remoteConfigurationService.GetBooleanAsync(promoKey, false))
                {
                    Promotion = await _mobileRechargeService.GetMobileRechargePromotionAsync(cancellationToken);
                }
            }
            catch (Exception ex)
            {
                // A failure is reported through the error handler and the promotion is cleared, so
                // no stale banner is shown.
                await ErrorHandler.HandleErrorAsync(ex, cancellationToken);
                Promotion = null;
            }
            finally
            {
                // This runs on success, on a disabled flag and on failure, so each call notifies
                // once and logs the screen-open event once. The attribute is bool.ToString(): a
                // promotion whose image URL is null or only spaces gives "False".
                RaisePropertyChanged(nameof(Promotion));

                var attributes = new Dictionary<string, string>
                {
                    ["Promotion banner present"] = string.IsNullOrWhiteSpace(Promotion?.PromotionImageUrl) ? false.ToString() : true.ToString()
                
                };

                EventTracker.Log("v2_recharge_screen_open", attributes);
            }
        }

        async Task GetBeneficiariesAsync(CancellationToken cancellationToken)
        {
            try
            {
                IncrementBusyCounter();
                Beneficiaries =
                    await _mobileRechargeService.GetMobileRechargeBeneficiariesAsync(string.Empty,
                        cancellationToken);
            }
            catch (Exception ex)
            {
                // On failure Beneficiaries keeps its previous value, which is null on the first
                // load.
                await ErrorHandler.HandleErrorAsync(ex, cancellationToken);
            }
            finally
            {
                DecrementBusyCounter();

                // Raised in finally so that bound views re-read the list whether the load
                // succeeded or failed.
                RaisePropertyChanged(nameof(Beneficiaries));
            }
        }

        void SetRechargeMethods()
        {
            RechargeMethods = new List<string>
            {
                "Local",
                "CallingCards",
                "International",
                "LocalCallingCards"
            };
        }

        async Task ExecuteAddBeneficiaryCommandAsync(string method)
        {
            try
            {
                IncrementBusyCounter();

                // Parameters left from an earlier recharge flow are cleared first, so they do not
                // carry into the flow chosen here.
                NavigationHelpersCore.ClearMobileRechargeNavigationParameters(NavigationService);

                LogAddBeneficiaryEvent(method);

                // Local and International go through AddBeneficiaryAsync. CallingCards navigates
                // without setting a method type. LocalCallingCards reuses the local main screen
                // with its own method type. Any other value logs an event but does not navigate.
                switch (method)
                {
                    case "Local":
                        await AddBeneficiaryAsync(method);
                        break;
                    case "CallingCards":
                        await NavigateToAsync("InternationalCallingCardSelectOperator");
                        break;
                    case "International":
                        await AddBeneficiaryAsync(method);
                        break;
                    case "LocalCallingCards":
                        NavigationServiceParameters.MobileRecharge.MethodType = "LocalCallingCards";
                        await NavigateToAsync("LocalRechargeMain");
                        break;
                }
            }
            finally
            {
                // No exception is caught here. The busy count is released and the error passes on
                // to the command.
                DecrementBusyCounter();
            }
        }

        /// <summary>
        /// The method is not async, so the finally block runs as soon as the chosen task is
        /// returned, not when that task completes.
        /// </summary>
        Task ExecuteSelectBeneficiaryCommandAsync(MobileRechargeBeneficiary beneficiary)
        {
            try
            {
                IncrementBusyCounter();
                NavigationHelpersCore.ClearMobileRechargeNavigationParameters(NavigationService);

                LogBeneficiarySelectedEvent(beneficiary);

                // A beneficiary whose RechargeType is neither "Local" nor "International"
                // completes without navigating.
                return beneficiary.RechargeType switch
                {
                    "Local" => SelectLocalBeneficiaryAsync(beneficiary),
                    "International" => SelectInternationalBeneficiaryAsync(
                        beneficiary),
                    _ => Task.CompletedTask
                };

            }
            finally
            {
                DecrementBusyCounter();
            }
        }

        Task SelectInternationalBeneficiaryAsync(MobileRechargeBeneficiary beneficiary)
        {
            // Routes the international selection through the task manager so that the status check
            // and delete get a cancellation token.
            return TaskManager.ExecuteWithCancellationToken(ct => SelectInternationalBeneficiaryAsync(beneficiary, ct));
        }

        Task AddBeneficiaryAsync(string rechargeMethodType)
        {
            return rechargeMethodType switch
            {
                "Local" => AddLocalBeneficiaryAsync(),
                "International" => AddInternationalBeneficiaryAsync(),
                _ => Task.CompletedTask,
            };
        }

        /// <summary>
        /// The local flow receives only the chosen beneficiary, not the whole list.
        /// </summary>
        Task SelectLocalBeneficiaryAsync(MobileRechargeBeneficiary beneficiary)
        {
            NavigationService.AddParameter("SelectedBeneficiary", beneficiary);

            NavigationServiceParameters.MobileRecharge.MethodType = "Local";
            return NavigateToAsync("LocalRechargeMain");
        }

        async Task SelectInternationalBeneficiaryAsync(MobileRechargeBeneficiary beneficiary, CancellationToken cancellationToken)
        {
            bool isBeneficiaryUpdateRequired = false;
            string navigationKey = string.Empty;

            // A null beneficiary returns before the finally block is reached, so nothing
            // navigates.
            if (beneficiary == null)
            {
                return;
            }

            try
            {
                // The last transaction status is looked up by BeneficiaryId and decides which
                // screen comes next.
                MobileRechargeBeneficiaryStatus beneficiaryStatus = await _mobileRechargeService.GetIntlRechargeLastTransactionStatusAsync(beneficiary.BeneficiaryId, cancellationToken);

                //Run further logic only if BeneficiaryStatus is available else fallback to do nothing
                if (beneficiaryStatus != null) 
                {
                    isBeneficiaryUpdateRequired = beneficiaryStatus.IsBeneficiaryUpdateRequired;

                    // When the service flags an update, the saved beneficiary is deleted before
                    // the user is routed to operator selection.
                    if (isBeneficiaryUpdateRequired)
                    {
                        await _mobileRechargeService.DeleteMobileRechargeBeneficiaryAsync(beneficiary.BeneficiaryId, cancellationToken);
                    }
                }

                // Example: a null status leaves the flag false, so navigation goes to
                // InternationalRechargeSelectProduct. A status with IsBeneficiaryUpdateRequired
                // true goes to MobileRechargeOperatorSelection.
                navigationKey = isBeneficiaryUpdateRequired ? "MobileRechargeOperatorSelection" : "InternationalRechargeSelectProduct";
            }
            catch (Exception ex)
            {
                // Any failure, including a failed delete, falls back to product selection. The
                // error is only tracked, not shown to the user.
                navigationKey = "InternationalRechargeSelectProduct";
                isBeneficiaryUpdateRequired = false;
                await EventTracker.ErrorAsync(ex);
            }
            finally
            {
                // Every non-null selection navigates from here, with the method type, the list and
                // the chosen beneficiary set first.
                NavigationServiceParameters.MobileRecharge.MethodType = "International";
                NavigationService.AddParameter(nameof(Beneficiaries), Beneficiaries);
                NavigationService.AddParameter("SelectedBeneficiary", beneficiary);
                await NavigateToAsync(navigationKey);
            }
        }

        Task AddLocalBeneficiaryAsync()
        {
            NavigationServiceParameters.MobileRecharge.MethodType = "Local";

            // The details screen receives the current list under the Beneficiaries parameter name.
            NavigationService.AddParameter(nameof(Beneficiaries), Beneficiaries);
            return NavigateToAsync("MobileRechargeBeneficiaryDetails");
        }

        Task AddInternationalBeneficiaryAsync()
        {
            // The wizard flow parameter is reset only on the international add path.
            NavigationServiceParameters.WizardFlow = null;

            NavigationServiceParameters.MobileRecharge.MethodType = "International";
            NavigationService.AddParameter(nameof(Beneficiaries), Beneficiaries);

            return NavigateToAsync("MobileRechargeOperatorSelection");
        }

        void LogAddBeneficiaryEvent(string method)
        {
            var attributes = new Dictionary<string, string>
            {
                ["Account Status"] = _emiratesIdStatus ?? string.Empty
                
            };

            // Methods without a case, such as "LocalCallingCards", leave the name empty, and the
            // event is still logged.
            string eventName = string.Empty;

            switch (method)
            {
                case "Local":
                    eventName = "v2_recharge_local_select";
                    break;
                case "International":
                    eventName = "v2_recharge_intl_select";
                    break;
                case "CallingCards":
                    eventName = "v2_recharge_calling_card_select";
                    break;
            }

            EventTracker?.Log(eventName, attributes);
        }

        void LogBeneficiarySelectedEvent(MobileRechargeBeneficiary beneficiary)
        {
            var attributes = new Dictionary<string, string>
            {
                ["Account Status"] = _emiratesIdStatus ?? string.Empty,
                ["Mobile Number"] = beneficiary?.PhoneNumber ?? string.Empty,
                ["Operator"] = beneficiary?.ProviderName ?? string.Empty,
                ["MarketingPlatformName"] = Globals.MarketingPlatformName
            };

            string eventName = string.Empty;

            // Types other than Local and International also log with an empty event name.
            switch (beneficiary.RechargeType)
            {
                case "Local":
                    eventName = "v2_recharge_local_benef_select";
                    break;
                case "International":

                    eventName = "v2_recharge_intl_benef_select";
                    // The country attribute is added only for international beneficiaries.
                    attributes.Add("Beneficiary Country", beneficiary?.CountryCode ?? string.Empty);

                    break;
            }

            EventTracker?.Log(eventName, attributes);
        }

        /// <summary>
        /// This hook is a no-op here, so a refresh only raises and lowers the busy count unless a
        /// subclass overrides it.
        /// </summary>
        protected virtual Task RefreshDataAsync(CancellationToken cancellationToken)
        {
            return Task.CompletedTask;
        }

        Task RefreshAsync()
        {
            // The command entry point runs the token-taking overload through the task manager.
            return TaskManager.ExecuteWithCancellationToken(RefreshAsync);
        }

        async Task RefreshAsync(CancellationToken cancellationToken)
        {
            // Returning while busy keeps a refresh from overlapping a load or navigation that is
            // still in progress.
            if (IsBusy)
            {
                return;
            }

            try
            {
                IncrementBusyCounter();
                await RefreshDataAsync(cancellationToken);
            }
            finally
            {
                DecrementBusyCounter();
            }
        }

        #endregion
    }
}
