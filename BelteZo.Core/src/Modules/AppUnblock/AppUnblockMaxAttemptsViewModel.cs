/*
 * Shows the screen reached when the allowed number of attempts has run out, and routes the user
 * onward according to the wizard flow recorded in the navigation parameters. StartAsync enables
 * Continue and logs that the limit was reached. The Continue and Close commands both switch on the
 * same WizardFlow value but send the same flow to different places. For some flows the user
 * profile is read from cache into a shared field, and that profile decides between dialling a
 * phone number and opening the ContactUs page. The Close command can also log the user out through
 * the login service.
 */
using BelteZo.Base.Commands;
using BelteZo.Base.Services.Helpers;
using BelteZo.Base.Utilities;
using BelteZo.Base.ViewModels;
using BelteZo.Base.ViewServices;
using BelteZo.Base.ViewServices.Navigation;
using BelteZo.Core.Services.Login;
using BelteZo.Core.Services.Users;
using BelteZo.Localization;
using BelteZo.Models;
using BelteZo.Models.Api;
using System;
using System.Threading;
using System.Threading.Tasks;

namespace BelteZo.Core.Modules.AppUnblock
{
    public class AppUnblockMaxAttemptsViewModel : ViewModelBase
    {
        private readonly ILoginService _loginService;
        private readonly IUsersService _usersService;
        private readonly IPlatformService _platformService;
        /// <summary>
        /// Loaded lazily from the users cache by whichever of Continue or Close needs it first,
        /// then reused. It stays null if the cache returns nothing, and that case is treated the
        /// same as the ExchangeHouseUser role.
        /// </summary>
        private UserProfile _userProfile;

        #region page config

        public override string NavigationKey => "AppUnblockMaxAttempts";

        #endregion

        #region properties


        #endregion

        #region commands

        public IAsyncCommand CloseAsyncCommand { get; }
        #endregion

        public AppUnblockMaxAttemptsViewModel(ILoginService loginService, IUsersService usersService,
            IPlatformService platformService, ITaskManagerFactory taskManager, INavigationService navigationService) 
            : base(taskManager, navigationService)
        {
            _loginService = loginService;
            _usersService = usersService;
            _platformService = platformService;
            CloseAsyncCommand = Command.Async(ExecuteCloseCommandAsync);
        }

        #region lifecycle

        /// <summary>
        /// Continue is enabled as soon as the page starts, with no condition, because every flow
        /// here just moves the user somewhere else.
        /// </summary>
        protected override async Task StartAsync(CancellationToken cancellationToken)
        {
            await base.StartAsync(cancellationToken);

            // update state
            CanContinue = true;
            EventTracker?.Log("forgot_maximum_attempts_reached");
        }
        #endregion

        protected override string GetTitle()
        {
            // DeviceBinding is listed only to make it explicit that it shares the default, which
            // gives no title.
            switch (NavigationServiceParameters.WizardFlow)
            {
                case "AppUnblock":
                case "ForgotPassword":
                case "ChangePassword":
                case "ChangeMobileNumber":
                    return LocalizationHelpers.GetString("PinRevea_TryAgainTitle");
                case "DeviceBinding":
                default:
                    return null;
            }
        }

        #region Button Event Handlers

        /// <summary>
        /// DeviceBinding logs its own event before the switch. For ForgotPassword, AppUnblock and
        /// DeviceBinding the choice is between the phone call and ContactUs. The two change flows
        /// return to Profile, and any other flow does nothing.
        /// </summary>
        protected override async Task ExecuteContinueCommandAsync(CancellationToken cancellationToken)
        {
            LogContinueEvent();

            switch (NavigationServiceParameters.WizardFlow)
            {
                case "ForgotPassword":
                case "AppUnblock":
                case "DeviceBinding":
                    if (_userProfile == null)
                    {
                        _userProfile = await _usersService.GetUserProfileFromCacheAsync(cancellationToken);
                    }
                    // A missing profile or the ExchangeHouseUser role, matched with EqualsCI, gets
                    // the phone call instead of the ContactUs page.
                    if (_userProfile == null || _userProfile.Role.EqualsCI("ExchangeHouseUser"))
                    {
                        await _platformService.DialPhoneNumberAsync("+1 555 010 0000");
                    }
                    else
                    {
                        // Only the non-DeviceBinding flows tell ContactUs to go back to
                        // IntroductivePage. For DeviceBinding that parameter is not added here.
                        if (NavigationServiceParameters.WizardFlow != "DeviceBinding")
                        {
                            NavigationService.AddParameter("ContactUs_BackDestination", "IntroductivePage");
                        }
                        await NavigateToAsync("ContactUs", NavigationLink.Root);
                    }
                    break;
                case "ChangePassword":
                case "ChangeMobileNumber":
                    await NavigateToAsync("Profile", NavigationLink.Root);
                    break;
                default:
                    break;
            }
        }

        private void LogContinueEvent()
        {
            if (NavigationServiceParameters.WizardFlow == "DeviceBinding")
            {
                EventTracker?.Log("device_binding_maximum_attempts_reached");
            }
        }
        #endregion

        /// <summary>
        /// The busy counter is raised before the logout and lowered in finally, so it stays
        /// balanced even when LogoutAsync throws. The exception is only reported to EventTracker
        /// and is not rethrown.
        /// </summary>
        private async Task TryLogoutAsync()
        {
            try
            {
                IncrementBusyCounter();
                await _loginService.LogoutAsync(LogoutReasons.NotSpecified);
            }
            catch (Exception ex)
            {
                await EventTracker?.ErrorAsync(ex);
            }
            finally
            {
                DecrementBusyCounter();
            }
        }

        /// <summary>
        /// Close routes differently from Continue. ForgotPassword goes to Profile, the two change
        /// flows run the phone-or-ContactUs choice here, and DeviceBinding returns to
        /// IntroductivePage.
        /// </summary>
        private async Task ExecuteCloseCommandAsync()
        {
            switch (NavigationServiceParameters.WizardFlow)
            {
                case "AppUnblock":
                    await TryLogoutAsync();
                    break;
                case "ForgotPassword":
                    await NavigateToAsync("Profile", NavigationLink.Root);
                    break;
                case "ChangePassword":
                case "ChangeMobileNumber":
                    if (_userProfile == null)
                    {
                        // The command receives no cancellation token, so the cached profile read
                        // is run through the TaskManager, which supplies one.
                        _userProfile = await TaskManager.ExecuteWithCancellationToken(ct => _usersService.GetUserProfileFromCacheAsync(ct));
                    }
                    if (_userProfile == null || _userProfile.Role.EqualsCI("ExchangeHouseUser"))
                    {
                        await _platformService.DialPhoneNumberAsync("+1 555 010 0000");
                        break;
                    }
                    await NavigateToAsync("ContactUs", NavigationLink.Root);
                    break;
                case "DeviceBinding":
                    await NavigateToAsync("IntroductivePage", NavigationLink.Root);
                    break;
                default:
                    break;
            }
        }
    }
}
