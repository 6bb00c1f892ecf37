/*
 * Drives an email entry screen with two modes. In signup mode it sends the email together with the
 * OTP code and phone number held as navigation parameters. In other modes it updates the user's
 * email and returns to the profile. StartAsync should run first, because it loads the cached
 * profile whose role decides where signup and skip lead: exchange-house users go straight to
 * onboarding, and others go to a security alerts subscription screen partly chosen by remote
 * configuration. A shared SkipEmailInSignup flag records whether the email step was skipped or
 * failed.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using BelteZo.Base.Commands;
using BelteZo.Base.Services.Essentials;
using BelteZo.Base.Services.Helpers;
using BelteZo.Base.Utilities;
using BelteZo.Base.ViewModels;
using BelteZo.Base.ViewServices;
using BelteZo.Base.ViewServices.Navigation;
using BelteZo.Core.Helpers;
using BelteZo.Core.Modules.Base.Validators;
using BelteZo.Core.Services.Lookup;
using BelteZo.Core.Services.SignUp;
using BelteZo.Core.Services.Users;
using BelteZo.Localization;
using BelteZo.Models;
using BelteZo.Models.Api;
using BelteZo.Models.Api.Subscriptions;
using BelteZo.Models.Consts;
using Xamarin.Essentials;
using BelteZo.Models.Navigation;

namespace BelteZo.Core.Modules
{
    public class EmailViewModel : ViewModelBase
    {
        #region Fields

        private readonly IValidator _emailFormatValidator;
        private readonly IUsersService _usersService;
        private readonly ISignUpService _signupService;
        private readonly IDialogService _dialogService;
        private readonly ILookupService _lookupService;
        private readonly IRemoteConfigurationService _remoteConfigurationService;

        /// <summary>
        /// Loaded in StartAsync; a null profile makes both role checks false, so navigation falls
        /// to the security alerts path.
        /// </summary>
        private UserProfile _userProfile;
        private string _email;

        #endregion

        #region Properties

        public string Email
        {
            get => _email;
            // Each edit reruns validation, so the continue button tracks the text as it is typed.
            set
            {
                _email = value;
                SetCanContinue();
            }
        }

        public override string NavigationKey => NavigationKeys.Email;

        public IAsyncCommand SkipAsyncCommand { get; }

        #endregion

        #region Constructors

        public EmailViewModel(
            ITaskManagerFactory taskManagerFactory,
            IUsersService usersService,
            ISignUpService signupService,
            INavigationService navigationService,
            IDialogService dialogService,
            ILookupService lookupService,
            IRemoteConfigurationService remoteConfigurationService) : base(taskManagerFactory, navigationService)
        {
            _usersService = usersService;
            _signupService = signupService;
            _dialogService = dialogService;
            _lookupService = lookupService;
            _remoteConfigurationService = remoteConfigurationService;

            // Built here rather than injected, so it is never null and the fallback in
            // SetCanContinue is not reached.
            _emailFormatValidator = new EmailFormatValidator();

            // Binds the parameterless overload, which supplies the cancellation token through the
            // task manager.
            SkipAsyncCommand = Command.Async(ExecuteSkipCommandAsync);
        }

        #endregion

        #region Overrides

        public override void Cleanup()
        {
            base.Cleanup();

            // Writes the field directly, so SetCanContinue does not run and CanContinue keeps its
            // last value.
            _email = string.Empty;
        }

        protected override async Task StartAsync(CancellationToken cancellationToken)
        {
            await base.StartAsync(cancellationToken);

            _userProfile = await _usersService.GetUserProfileFromCacheAsync(cancellationToken);

            // Clears any skip left over from an earlier visit, so only a skip or failure on this
            // visit sets it.
            NavigationServiceParameters.SkipEmailInSignup = false;

            SetCanContinue();
        }

        protected override string GetTitle()
        {
            return NavigationServiceParameters.EmailUpdateMode == EmailUpdateMode.Update
                ? LocalizationHelpers.GetString("Profile_UpdateEmailAddress")
                : LocalizationHelpers.GetString("UserProfile_AddEmailAddress");
        }

        private async Task ExecuteSkipCommandAsync(CancellationToken cancellationToken)
        {
            EventTracker?.Log("v2_signup_email_skip");

            NavigationServiceParameters.SkipEmailInSignup = true;

            // The role comparison is case-insensitive; null profile or role yields false here.
            if (_userProfile?.Role.EqualsCI(UserProfile.Roles.ExchangeHouseUser) == true)
            {
                // Drops this screen's stored parameter before jumping to onboarding as the new
                // root.
                NavigationService.DeleteParameter(NavigationKey);

                await NavigateToAsync(NavigationKeys.Onboarding, NavigationLink.Root);
            }
            else
            {
                await NavigateToSecurityAlertsSubscriptionAsync(cancellationToken);
            }
        }

        private Task ExecuteSkipCommandAsync()
        {
            return TaskManager.ExecuteWithCancellationToken(ExecuteSkipCommandAsync);
        }

        protected override Task ExecuteGoBackCommandAsync()
        {
            // In signup mode back does nothing, which keeps the user on this step until they
            // continue or skip.
            return NavigationServiceParameters.EmailUpdateMode == EmailUpdateMode.Signup
                ? Task.CompletedTask
                : base.ExecuteGoBackCommandAsync();
        }

        protected override async Task ExecuteContinueCommandAsync(CancellationToken cancellationToken)
        {
            // Re-evaluates at submit time so a busy state or invalid email stops the call even if
            // the button was enabled earlier.
            SetCanContinue();

            if (!CanContinue)
                return;

            LogSubmitEvent();

            if (NavigationServiceParameters.EmailUpdateMode == EmailUpdateMode.Signup)
            {
                await DoOnContinueSignupAsync(cancellationToken);
            }
            else
            {
                await DoOnContinueAddOrUpdateEmailAsync(cancellationToken);
            }
        }

        #endregion

        #region Analytics

        private void LogSubmitEvent()
        {
            if (NavigationServiceParameters.EmailUpdateMode == EmailUpdateMode.Signup)
            {
                EventTracker?.Log("v2_signup_add_email");
            }
        }

        #endregion

        #region Helpers

        private async Task DoOnContinueSignupAsync(CancellationToken cancellationToken)
        {
            Exception e = null;
            try
            {
                try
                {
                    IncrementBusyCounter();

                    // Both values are read from parameters stored by earlier steps and passed
                    // unchanged to the signup service.
                    var otpCode = NavigationService.GetParameter("OtpCode");
                    var phoneNumber = NavigationService.GetParameter("PhoneNumber");

                    await _signupService.UpdateEmailAsync(Email, otpCode, phoneNumber, cancellationToken);
                }
                catch (Exception ex)
                {
                    // The failure is kept rather than rethrown; the finally block decides what to
                    // do with it.
                    e = ex;
                    await EventTracker?.ErrorAsync(ex);
                }
            }
            finally
            {
                // Marks the email step as skipped when the update failed, whether or not the user
                // later proceeds.
                NavigationServiceParameters.SkipEmailInSignup = e != null;

                // On success it navigates at once; on failure it navigates only when the dialog
                // returns Ok, otherwise the user stays on this screen.
                if (e == null || await ConfirmSkipAsync(e, cancellationToken))
                {
                    if (_userProfile?.Role.EqualsCI(UserProfile.Roles.ExchangeHouseUser) == true)
                    {
                        NavigationService.DeleteParameter(NavigationKey);

                        await NavigateToAsync(NavigationKeys.Onboarding, NavigationLink.Root);
                    }
                    else
                    {
                        await NavigateToSecurityAlertsSubscriptionAsync(cancellationToken);
                    }
                }

                // Runs after any dialog and navigation, so the screen reports busy for the whole
                // sequence.
                DecrementBusyCounter();
            }
        }

        private async Task DoOnContinueAddOrUpdateEmailAsync(CancellationToken cancellationToken)
        {
            try
            {
                IncrementBusyCounter();

                await _usersService.UpdateEmailAsync(Email, cancellationToken);
                await NavigateToAsync(NavigationKeys.Profile, NavigationLink.Root);
            }
            catch (Exception e)
            {
                // Errors go to the shared error handler and the user stays on this screen.
                await ErrorHandler.HandleErrorAsync(e, cancellationToken);
            }
            finally
            {
                DecrementBusyCounter();
            }
        }

        private async Task<bool> ConfirmSkipAsync(Exception ex, CancellationToken cancellationToken)
        {
            var errorKey = ex.Message;

            // Four card-related error codes share one message. For example, a message equal to
            // Errors.InvalidCard becomes the key "InvalidCardNumber". Only the first comparison
            // ignores case.
            if (errorKey.EqualsCI(Errors.InvalidUserCardCombination)
                || errorKey.Equals(Errors.InvalidCard)
                || errorKey.Equals(Errors.InvalidCardNumber)
                || errorKey.Equals(Errors.InvalidCardSerialNumber))
            {
                errorKey = "InvalidCardNumber";
            }

            var errorResource = LocalizationHelpers.GetErrorResource(errorKey);

            var driverResponse = await _dialogService.ShowAsync(errorResource.Message,
                LocalizationHelpers.GetString("CTA_TryAgain"),
                LocalizationHelpers.GetString("CreateAccount_Email_Skip"),
                false, ct: cancellationToken);

            // Only an Ok response returns true; any other response leaves the caller on this
            // screen.
            return driverResponse == DialogResponse.Ok;
        }

        private async Task NavigateToSecurityAlertsSubscriptionAsync(CancellationToken cancellationToken)
        {
            // Default target, kept unless remote configuration gives a usable value.
            var key = NavigationKeys.SecurityAlertSubscription;

            try
            {
                var securitySMSSubscription = await LoadSecuritySMSSubscriptionAsync(cancellationToken);

                if (securitySMSSubscription != null)
                {
                    var remoteKey = FirebaseRemoteConfiguration.GetKey("sec_alerts_nav_key", true);
                    key = await _remoteConfigurationService?.GetStringAsync(remoteKey);
                    // SubscriptionDetails and blank values are both replaced by the default, so
                    // remote configuration can only choose other screens.
                    if (key.EqualsCI(NavigationKeys.SubscriptionDetails))
                        key = NavigationKeys.SecurityAlertSubscription;

                    if (string.IsNullOrWhiteSpace(key))
                        key = NavigationKeys.SecurityAlertSubscription;

                    // The found subscription is handed to the target screen through navigation
                    // parameters.
                    NavigationService.AddParameter(NavigationServiceParameters.Subscription, securitySMSSubscription);

                    await NavigateToAsync(key, NavigationLink.Root);

                    return;
                }

                // Without the subscription the signup parameters are cleared before moving to
                // onboarding as the new root.
                NavigationHelpersCore.ClearSignupNavigationParameters(NavigationService);

                await NavigateToAsync(NavigationKeys.Onboarding, NavigationLink.Root);
            }
            catch (Exception e)
            {
                // A failure here is only logged, so no navigation happens.
                await EventTracker.ErrorAsync(e);
            }
        }

        /// <summary>
        /// Returns the subscription with code "T", matched without regard to case. Returns null
        /// when no such subscription exists, because First returns null then, and also when the
        /// lookup fails, which the catch logs.
        /// </summary>
        private async Task<Subscription> LoadSecuritySMSSubscriptionAsync(CancellationToken cancellationToken)
        {
            try
            {
                IncrementBusyCounter();

                var subscriptions = await _lookupService.GetSubscriptionsAsync(cancellationToken);

                return subscriptions.First(sub => sub.Code.EqualsCI("T"));
            }
            catch (Exception e)
            {
                await EventTracker.ErrorAsync(e);

                return null;
            }
            finally
            {
                DecrementBusyCounter();
            }
        }

        private void SetCanContinue()
        {
            var canContinue = !IsBusy;

            if (canContinue)
            {
                var emailProvided = !string.IsNullOrWhiteSpace(Email);

                // When not busy the validator alone decides; the emptiness check is used only if
                // the validator is null.
                canContinue = _emailFormatValidator?.CheckRule(Email) ?? emailProvided;
            }

            CanContinue = canContinue;
        }

        #endregion
    }
}
