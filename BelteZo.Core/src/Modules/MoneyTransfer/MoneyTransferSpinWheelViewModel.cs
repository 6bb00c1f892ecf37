/*
 * Runs a spin-the-wheel screen. On start it logs a screen-load event, then fetches the fake-door
 * data from the money transfer service and exposes its image URL, title and description. OnLoad,
 * OnLoadFailed, SetCanContinue and OnAnimationEnd are public callbacks for the GIF view. When the
 * animation ends, a dialog with the stored title and message is shown, and then the app returns to
 * the money transfer main screen on its History tab. The busy counter raised in StartAsync is
 * lowered only by SetCanContinue.
 */
using BelteZo.Base.Services.Helpers;
using BelteZo.Base.Utilities;
using BelteZo.Base.ViewModels;
using BelteZo.Base.ViewServices;
using BelteZo.Base.ViewServices.Navigation;
using BelteZo.Core.Services.MoneyTransfer;
using BelteZo.Localization;
using BelteZo.Models;
using BelteZo.Models.MoneyTransfer;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using BelteZo.Models.Navigation;
using BelteZo.Models.Consts;
using BelteZo.Base.Monitoring;

namespace BelteZo.Core.Modules.MoneyTransfer
{
    public class MoneyTransferSpinWheelViewModel : ViewModelBase, IGifEventTrackingManager
    {
        private IDialogService _dialogService;
        private IMoneyTransferService _moneyTransferService;

        public override string NavigationKey => NavigationKeys.MoneyTransfer.MoneyTransferSpinWheel;
        public string GifUrl { get; private set; }
        public string ResultAlertTitle { get; private set; }
        public string ResultAlertMessage { get; private set; }

        public MoneyTransferSpinWheelViewModel(
            ITaskManagerFactory taskManagerFactory,
            INavigationService navigationService,
            IDialogService dialogService,
            IMoneyTransferService moneyTransferService) : base(taskManagerFactory, navigationService)
        {
            _dialogService = dialogService;
            _moneyTransferService = moneyTransferService;
        }

        protected override string GetTitle()
        {
            return LocalizationHelpers.GetString("MT_SpinTheWheel");
        }

        protected override async Task StartAsync(CancellationToken cancellationToken)
        {
            try
            {
                // Raised before any work so the screen counts as busy; nothing in this method
                // lowers it again, which happens in SetCanContinue.
                IncrementBusyCounter();

                var analyticsParameters = new Dictionary<string, string>{
                    {EventKey.ScreenName, NavigationKey},
                    {"Screen Title", Title }
                };
                EventTracker?.Log("v3_mt_screen_load", analyticsParameters);
                await base.StartAsync(cancellationToken);

                // A null response leaves GifUrl and both alert texts null, and those nulls then
                // flow into the analytics RewardType and the result dialog.
                SpinTheWheelFakeDoor response = await _moneyTransferService.GetSpinTheWheelFakeDoorDataAsync(cancellationToken);
                if (response != null)
                {
                    GifUrl = response.ImageUrl;
                    // Only GifUrl raises a change notification; the alert title and message are
                    // read by this class's own methods.
                    RaisePropertyChanged(nameof(GifUrl));
                    ResultAlertTitle = response.Title;
                    ResultAlertMessage = response.Description;
                }
            }
            catch (Exception ex)
            {
                await EventTracker?.ErrorAsync(ex);
            }
        }

        protected override Task ExecuteGoBackCommandAsync()
        {
            // Don't allow the user to pop this screen
            return Task.CompletedTask;
        }

        protected override Task ExecuteContinueCommandAsync(CancellationToken cancellationToken)
        {
            var analyticsParameters = new Dictionary<string, string>{
                    {EventKey.ScreenName, NavigationKey},
                    {"Screen Title", Title }
                };
            EventTracker?.Log("v3_mt_continue_button_submit", analyticsParameters);
            // Continue only logs and disables itself without navigating; leaving the screen
            // happens through OnAnimationEnd.
            CanContinue = false;
            return Task.CompletedTask;
        }

        public void SetCanContinue(bool value)
        {
            // Lowers the busy counter raised in StartAsync before setting the flag.
            DecrementBusyCounter();
            CanContinue = value; // To Prevent the user proceeding before the Gif loads
        }

        public void OnLoadFailed()
        {
            var analyticsParameters = new Dictionary<string, string>{
                    {EventKey.ScreenName, NavigationKey},
                    {EventKey.RewardType, ResultAlertTitle }
                };
            EventTracker?.Log("v3_mt_gif_load_failed", analyticsParameters);
        }

        public void OnLoad()
        {
            var analyticsParameters = new Dictionary<string, string>{
                    {EventKey.ScreenName, NavigationKey},
                    {EventKey.RewardType, ResultAlertTitle }
                };
            EventTracker?.Log("v3_mt_gif_load", analyticsParameters);
        }

        public void OnAnimationEnd()
        {
            // Copied to a local so the check and the call see the same instance; without a task
            // manager the end of the animation is ignored.
            var taskManager = TaskManager;
            if (taskManager == null)
            {
                return;
            }
            // Runs the private overload in the background with failures sent to ErrorHandler, so
            // this synchronous callback returns at once.
            TaskUtilities.FireAndForgetSafeAsync(taskManager.ExecuteWithCancellationToken(ct => OnAnimationEnd(ct)), ErrorHandler);
        }

        private async Task OnAnimationEnd(System.Threading.CancellationToken cancellationToken)
        {
            string close = LocalizationHelpers.GetString(Localization.Strings.Close);
            // Awaited, so the event and navigation below happen only after the dialog task
            // completes.
            await _dialogService?.ShowAsync(ResultAlertTitle, ResultAlertMessage, close, cancellationToken);

            var analyticsParameters = new Dictionary<string, string>{
                    {EventKey.ScreenName, NavigationKey},
                    {EventKey.RewardType, ResultAlertTitle }
                };
            EventTracker?.Log("v3_mt_gif_reward_next", analyticsParameters);

            // Written before navigating, so the tab parameter is already in place when
            // MoneyTransferMain is opened at the root.
            NavigationServiceParameters.MoneyTransfer.International_SelectedTopTab = MoneyTransferMainTabs.History;
            await NavigateToAsync(NavigationKeys.MoneyTransferMain, NavigationLink.Root);
        }
    }
}
