/*
 * View model for the screen shown after a cash pickup money transfer is created: it reads the
 * transfer, beneficiary and destination corridor that the previous screen left as navigation
 * parameters, and exposes them for binding. StartAsync loads that state and, on Android only, the
 * user's retention experiment group from the cached profile. ExecuteContinueCommandAsync later
 * uses that group to pick the next screen. The three command handlers work on the loaded state to
 * copy the PIN, share the PIN message through WhatsApp or open the provider's pickup locations
 * page, and each does nothing useful until StartAsync has run.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using System.Collections.Generic;
using BelteZo.Base.ViewModels;
using BelteZo.Models.MoneyTransfer;
using BelteZo.Base.Utilities;
using BelteZo.Base.Commands;
using BelteZo.Base.ViewServices.Navigation;
using BelteZo.Base.ViewServices;
using BelteZo.Core.Services.Users;
using BelteZo.Core.Helpers;
using BelteZo.Models;
using BelteZo.Base.Services.Helpers;
using Xamarin.Essentials;
using BelteZo.Core.Helpers.MoneyTransfer;
using BelteZo.Models.Api;
using StringsHelpers = BelteZo.Base.Services.Helpers.StringsHelpers;

namespace BelteZo.Core.Modules.MoneyTransfer
{
    public class MoneyTransferCashPickupInfoViewModel : ViewModelBase
    {
        /// <summary>
        /// Represents a copy command for <see cref="CashPickupPinInfo.CashPickupTransferDetails.CashPickupPin" />.
        /// </summary>
        public IAsyncCommand CopyCashPickupPinAsyncCommand;

        /// <summary>
        /// Represents a command for sharing the cash pickup PIN message through WhatsApp.
        /// </summary>
        public IAsyncCommand StartWhatsAppSendListAsyncCommand { get; set; }

        /// <summary>
        /// Gets the command for navigate to pickup locations.
        /// </summary>
        public IAsyncCommand NavigateToPickUpLocationsAsyncCommand { get; }

        /// <summary>
        /// Supplies the clipboard, URL opening and WhatsApp sharing used by the three commands.
        /// </summary>
        private readonly IPlatformService _platformService;

        /// <summary>
        /// Used only on Android, to read the cached user profile for the experiment lookup.
        /// </summary>
        private readonly IUsersService _usersService;

        /// <summary>
        /// Set from the "SelectedCountry" navigation parameter; both the branch check flag and the
        /// pickup locations URL are derived from it.
        /// </summary>
        private Corridor _beneficiarycountry;
        public Corridor BeneficiaryCountry
        {
            get => _beneficiarycountry;
            private set => Set(ref _beneficiarycountry, value);
        }

        private bool _isCheckBranchVisible;
        public bool IsCheckBranchVisible
        {
            get => _isCheckBranchVisible;
            // Unlike the other setters this one raises no change notification, so StartAsync
            // raises it explicitly after assigning.
            private set => _isCheckBranchVisible = value;
        }

        private string _cashPickupProvider;

        /// <summary>
        /// Gets the cash pickup provider name.
        /// </summary>
        public string CashPickupProvider
        {
            get => _cashPickupProvider;
            private set => Set(ref _cashPickupProvider, value);
        }

        private string _transferMethod;

        /// <summary>
        /// Gets the selected transfer method.
        /// </summary>
        public string TransferMethod
        {
            get => _transferMethod;
            private set => Set(ref _transferMethod, value);
        }

        private string _transferStatus;

        /// <summary>
        /// Gets the transfer status.
        /// </summary>
        public string TransferStatus
        {
            get => _transferStatus;
            // Also raises change notification for Title, so anything bound to Title is refreshed
            // when the status changes.
            private set { Set(ref _transferStatus, value); RaisePropertyChanged(nameof(Title)); }
        }

        /// <summary>
        /// Also sent as "ScreenName" in the screen load and continue tracking events.
        /// </summary>
        public override string NavigationKey => "MoneyTransferCashPickupInfo";

        /// <summary>
        /// Always true, so the continue action is never blocked on this screen.
        /// </summary>
        public override bool CanContinue => true;

        /// <summary>
        /// Gets the beneficiary information.
        /// </summary>
        public MoneyTransferBeneficiary Beneficiary { get; private set; }

        /// <summary>
        /// Gets the cash pickup pin information.
        /// </summary>
        public BelteZo.Models.MoneyTransfer.MoneyTransfer CashPickupPinInfo { get; private set; }

        /// <summary>
        /// Gets the experiment group that has been assigned to the customer to the Gold and Spin retention experiment.
        /// </summary>
        public string SpinAndGoldRetentionExperimentGroup { get; private set; }

        /// <summary>
        /// The base class receives the task manager factory and navigation service; the three
        /// commands are bound here to their private handlers.
        /// </summary>
        public MoneyTransferCashPickupInfoViewModel(
		ITaskManagerFactory taskManagerFactory,
		INavigationService navigationService,
        IPlatformService platformService,
            IUsersService usersService)
            : base(taskManagerFactory, navigationService)
        {
            _platformService = platformService;
            _usersService = usersService;            
            CopyCashPickupPinAsyncCommand = Command.Async(ExecuteCopyCashPickupPinCommandAsync);
            StartWhatsAppSendListAsyncCommand = Command.Async(ExecuteStartWhatsAppSendListCommandAsync);
			NavigateToPickUpLocationsAsyncCommand = Command.Async(ExecuteNavigateToPickUpLocationsCommandAsync);
        }

        protected override async Task StartAsync(CancellationToken cancellationToken)
        {
            await base.StartAsync(cancellationToken);

            // Title is read at this point, before any navigation parameters are loaded.
            var eventParameters = new Dictionary<string, string>
            {
                ["ScreenName"] = NavigationKey,
                ["Screen Title"] = Title,
            };

            EventTracker?.Log("v3_mt_screen_load", eventParameters);

            try
            {
                // The experiment group is only looked up on Android because only the Android
                // branch of ExecuteContinueCommandAsync reads it.
                if (Globals.DevicePlatform == DevicePlatform.Android)
                {
                    var userProfile = await _usersService.GetUserProfileFromCacheAsync(cancellationToken);

                    if (userProfile != null)
                    {
                        // First returns null when no group or experiment matches, so the
                        // experiment group then stays null.
                        this.SpinAndGoldRetentionExperimentGroup = userProfile.ExperimentGroups?.First(group => StringsHelpers.EqualsCI(group.FeatureName, "MoneyTransfer"))?.Experiments?.First(experiment => StringsHelpers.EqualsCI(experiment.Name, "Retention_GoldAndSpinWheel"))?.GroupCode;
                        // The auto-property raises no notification itself, so it is raised here
                        // once the group is assigned.
                        RaisePropertyChanged(nameof(SpinAndGoldRetentionExperimentGroup));
                    }
                }

                // All three parameters are read by key from the navigation service, so they must
                // have been added by the screen that navigated here.
                CashPickupPinInfo = NavigationService.GetParameter<BelteZo.Models.MoneyTransfer.MoneyTransfer>("CashPickupPinInfo");
                Beneficiary = NavigationService.GetParameter<MoneyTransferBeneficiary>("SelectedBeneficiary");
                BeneficiaryCountry = NavigationService.GetParameter<Corridor>("SelectedCountry");

                if (BeneficiaryCountry != null)
                {
                    // When Code3 is blank, IsCheckBranchVisible keeps its current value and no
                    // change notification is raised.
                    if (!string.IsNullOrWhiteSpace(BeneficiaryCountry.Code3))
                    {
                        // Comparison ignores case, so "pak" shows the branch check, while "IND"
                        // takes the else branch and hides it.
                        if (StringsHelpers.EqualsCI(BeneficiaryCountry.Code3, "PAK") ||
                            StringsHelpers.EqualsCI(BeneficiaryCountry.Code3, "BGD") ||
                            StringsHelpers.EqualsCI(BeneficiaryCountry.Code3, "LKA") ||
                            StringsHelpers.EqualsCI(BeneficiaryCountry.Code3, "NPL"))
                        {
                            //Only for PAK, BGD, NPL, LKA, NOT FOR INDIA (BECAUSE BRANCH NAMES ARE MANUALLY TYPED)
                            IsCheckBranchVisible = true;
                        }
                        else
                        {
                            IsCheckBranchVisible = false;
                        }

                        RaisePropertyChanged(nameof(IsCheckBranchVisible));
                    }
                }
                // Read from a static holder rather than from the navigation parameters; the pickup
                // locations command checks this value.
                TransferMethod = NavigationServiceParameters.MoneyTransfer.Method;
            }
            catch (Exception e)
            {
                await (EventTracker?.ErrorAsync(e));
            }
            finally
            {
                // Observable
                RaisePropertyChanged(nameof(CashPickupPinInfo));
            }
        }

        /// <summary>
        /// On continue, validate or not the retention experiment.
        /// </summary>
        /// <param name="cancellationToken">The cancellation token.</param>
        protected override async Task ExecuteContinueCommandAsync(CancellationToken cancellationToken)
        {
            if (Globals.DevicePlatform == DevicePlatform.Android)
            {
                // Gold incentive eligibility is checked first, so an eligible user sees the
                // acquisition gold ticket regardless of the experiment group.
                if (MoneyTransferHelpers.GetGoldIncentiveEligibility())
                {
                    await NavigateToAsync("MoneyTransferAcquisitionGoldTicket", NavigationLink.Simple);
                }
                else if (StringsHelpers.EqualsCI(this.SpinAndGoldRetentionExperimentGroup, "A") || StringsHelpers.EqualsCI(this.SpinAndGoldRetentionExperimentGroup, "B"))
                {
                    // Group "A" (any case) goes to the spin wheel; "B" goes to the gold ticket
                    // screen.
                    string navigateSection = StringsHelpers.EqualsCI(SpinAndGoldRetentionExperimentGroup, "A") ? "MoneyTransferSpinWheel" : "MoneyTransferGoldTicket";
                    await NavigateToAsync(navigateSection, NavigationLink.Simple);
                }
                else // No iteration
                {
                    // The transfer id is passed before navigating so the details screen can load
                    // it; it is null when CashPickupPinInfo was not loaded.
                    NavigationService.AddParameter("TransactionId", CashPickupPinInfo?.Id);
                    await NavigateToAsync("MoneyTransferDetails", NavigationLink.Simple);
                    var eventParameters = new Dictionary<string, string>
                    {
                        ["ScreenName"] = NavigationKey,
                        ["Screen Title"] = Title,
                    };

                    // The continue event is logged only after navigation to the details screen has
                    // completed.
                    EventTracker?.Log("v3_mt_continue_button_submit", eventParameters);
                }
            }
            else // iOS remains same as before the retention experiment.
            {
                // Same steps as the Android fallback: pass the transfer id, navigate to details,
                // then log the continue event.
                NavigationService.AddParameter("TransactionId", CashPickupPinInfo?.Id);
                await NavigateToAsync("MoneyTransferDetails", NavigationLink.Simple);
                var eventParameters = new Dictionary<string, string>
                {
                    ["ScreenName"] = NavigationKey,
                    ["Screen Title"] = Title,
                };

                EventTracker?.Log("v3_mt_continue_button_submit", eventParameters);
            }            
        }

        private async Task ExecuteNavigateToPickUpLocationsCommandAsync()
        {
            //ONLY FOR CASH PICK UP               
            if (StringsHelpers.EqualsCI(TransferMethod, "CASHPICKUP"))
            {
                // The provider page is chosen from the corridor loaded in StartAsync.
                string url = CountryHelper.GetCashPickupProviderUrl(BeneficiaryCountry);
                await _platformService.OpenUrlAsync(url);
            }
        }

        private async Task ExecuteCopyCashPickupPinCommandAsync()
        {
            // Nothing is copied when CashPickupPinInfo or CashPickupTransferDetails was not loaded.
            if (!string.IsNullOrEmpty(CashPickupPinInfo?.CashPickupTransferDetails?.CashPickupPin))
            {
                // The PIN is passed through the formatting helper before being placed on the
                // clipboard, so the copied text is the formatted form.
                await _platformService.CopyString(MoneyTransferHelpers.GetFormattedCashPickupPin((CashPickupPinInfo.CashPickupTransferDetails.CashPickupPin)));
            }
        }

        private async Task ExecuteStartWhatsAppSendListCommandAsync()
        {
            try
            {
                // Nothing is shared when the message content is null or empty.
                if (!string.IsNullOrEmpty(CashPickupPinInfo.CashPickupTransferDetails.SharePinMessageContent))
                {
                    await _platformService.StartWhatsAppSendList(CashPickupPinInfo.CashPickupTransferDetails.SharePinMessageContent);
                }
            }
            catch (Exception e)
            {
                // The command has no cancellation token of its own, so none is passed to the error
                // handler.
                await ErrorHandler.HandleErrorAsync(e, CancellationToken.None);
            }
        }
    }
}
