/*
 * Final sign-up wizard step. On accept it either hands off to the money transfer summary or
 * creates the account. Creating the account sends the card, phone, password and OTP values held in
 * the navigation parameters to the sign-up service and caches the returned profile. It then sets
 * the KYC parameters for an Emirates ID update and binds the device ID. It opens the
 * "IdPhotoFront" screen even if device binding fails. The busy counter is held for the whole
 * accept path, and errors are passed to the error handler.
 */
using BelteZo.Base.Services.Essentials;
using BelteZo.Base.Services.Helpers;
using BelteZo.Base.Utilities;
using BelteZo.Base.ViewServices;
using BelteZo.Base.ViewServices.Navigation;
using BelteZo.Core.Helpers.MoneyTransfer;
using BelteZo.Core.Modules.Base;
using BelteZo.Core.Services.SignUp;
using BelteZo.Core.Services.UserDeviceService;
using BelteZo.Core.Services.Users;
using BelteZo.Localization;
using BelteZo.Models;
using BelteZo.Core.Helpers;
using Xamarin.Essentials;
using System.Threading;
using System.Threading.Tasks;

namespace BelteZo.Core.Modules.SignUp
{
    public class TermsAndConditionsViewModel : WizardStepViewModelBase
    {
        private readonly ISignUpService _signupService;
        private readonly IUsersService _usersService;
        private readonly IPlatformService _platformService;
        private readonly ISecureStorage _secureStorage;
        private readonly IUserDeviceService _userDeviceService;

        public override string NavigationKey => "TermsAndConditions";

        public TermsAndConditionsViewModel(
            ISignUpService signupService,
            ITaskManagerFactory taskManagerFactory,
            INavigationService navigationService,            
            IPlatformService platformService,
            ISecureStorage secureStorage,
            IUsersService usersService,
            IUserDeviceService userDeviceService) : base(taskManagerFactory, navigationService)
        {
            _signupService = signupService;
            _usersService = usersService;
            _platformService = platformService;
            _secureStorage = secureStorage;
            _userDeviceService = userDeviceService;
        }

        #region Lifecycle Methods

        protected override async Task StartAsync(
            CancellationToken cancellationToken)
        {
            await base.StartAsync(cancellationToken);

            if (NavigationServiceParameters.WizardFlow == "SignUp")
            {
                // The progress value is set only in the sign-up flow.
                StepsProgress = 72;
            }

            CanContinue = true;
        }

        #endregion

        #region Protected Methods

        protected override string GetStepWizardTitle()
        {
            // A null wizard title is returned for this step.
            return null;
        }

        /// <summary>
        /// The destination key is not used; the next screen is picked here from the flow and the
        /// outcome of sign-up.
        /// </summary>
        protected override async Task NavigateNextAsync(
            string destinationKey,
            CancellationToken cancellationToken)
        {
            try
            {
                IncrementBusyCounter();

                EventTracker?.Log("v2_ts_and_cs_accept");

                // In the money transfer flow no account is created; the user is taken straight to
                // the transfer summary.
                if (NavigationServiceParameters.WizardFlow == "MoneyTransfer")
                {
                    await MoneyTransferHelpers.NavigateToMoneyTransferSummaryScreenAsync(cancellationToken);
                    return;
                }

                var userProfile = await RegisterNewUserAsync(cancellationToken);
                // A null profile means registration gave no user, so a generic error is shown and
                // navigation stops.
                if (userProfile == null)
                {
                    await ErrorHandler.HandleErrorAsync("Generic", cancellationToken, null, true);
                    return;
                }

                // These values set up the ID step to update an Emirates ID by default, let the
                // user switch to a passport, and clear any earlier cancel destination.
                NavigationServiceParameters.KYC.IdentificationUpdateMode = Models.Consts.IdentificationUpdateMode.Update;
                NavigationServiceParameters.KYC.IdentificationDocumentType = Models.KYC.IdentificationDocumentType.EmiratesId;
                NavigationServiceParameters.KYC.AllowPassport = true;
                NavigationServiceParameters.KYC.CancelDestinationKey = null;
                try
                {
                    var deviceId = await _platformService.GetDeviceUniqueIdAsync().ConfigureAwait(false);
                    // An empty or blank device ID is logged and not saved, and the flow still
                    // continues.
                    if (!string.IsNullOrWhiteSpace(deviceId))
                    {
                        await _userDeviceService?.SaveUniqueDeviceId(deviceId, cancellationToken, IsTokenBasedAuthentication: false);

                        // Only on iOS is the ID also written to secure storage under
                        // "UniqueDeviceId".
                        if(Globals.DevicePlatform.Equals(DevicePlatform.iOS))
                            await _secureStorage.SetAsync("UniqueDeviceId", deviceId).ConfigureAwait(false);
                    }
                    else
                    {
                        EventTracker?.Log("device_binding_empty_device_Id");
                    }
                }
                catch (System.Exception e)
                {
                    // A failure here is reported, but the account already exists, so the user
                    // still moves on.
                    await ErrorHandler.HandleErrorAsync(e, cancellationToken);
                }
                finally 
                {
                    // Because this runs in the finally block, the move to ID photos happens
                    // whether or not device binding worked.
                    await NavigateToAsync("IdPhotoFront", NavigationLink.Simple);
                }
            }
            catch (System.Exception ex)
            {
                await ErrorHandler.HandleErrorAsync(ex, cancellationToken);
            }
            finally
            {
                DecrementBusyCounter();
            }
        }

        #endregion

        #region Helper Methods

        /// <summary>
        /// Reads the values collected earlier in the flow by their navigation parameter keys, adds
        /// the FCM push token, and calls SignupV2Async. The returned profile is cached before it is
        /// returned, so later screens can read it from the cache.
        /// </summary>
        private async Task<Models.Api.UserProfile> RegisterNewUserAsync(
            CancellationToken cancellationToken)
        {
            var otpCode = NavigationService.GetParameter<string>("OtpCode");
            var cardNumber = NavigationService.GetParameter<string>("CardNumberV2");
            var cardSecurityCode = NavigationService.GetParameter<string>("CardSecurityCode");
            var phoneNumber = NavigationService.GetParameter<string>("PhoneNumber");
            var newPassword = NavigationService.GetParameter<string>("NewPassword");
            var pushNotificationsToken = PushNotificationHelpers.GetFcmNotificationsToken();

            var userProfile = await _signupService.SignupV2Async(
                cardNumber,
                cardSecurityCode,
                phoneNumber,
                newPassword,
                otpCode,
                pushNotificationsToken,
                cancellationToken);

            await _usersService.SaveUserProfileToCacheAsync(userProfile, cancellationToken);

            return userProfile;
        }

        #endregion
    }
}
