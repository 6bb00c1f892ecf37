/*
 * Backs the profile screen. On start it loads the cached user profile, maps the user's nationality
 * to a two-letter country code, and builds the ordered list of profile settings, some of which
 * depend on role, email, ID status and platform. Picking a setting logs an event and dispatches to
 * a screen or wizard flow, often after writing the shared NavigationServiceParameters that the
 * destination reads. Logout asks for confirmation, tries to revoke the server token, then logs out
 * locally. The two HR entries check corporate subscription first and record the outcome on the
 * tracked user profile.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using BelteZo.Base.Commands;
using BelteZo.Base.Services.Helpers;
using BelteZo.Base.Utilities;
using BelteZo.Base.ViewModels;
using BelteZo.Base.ViewServices;
using BelteZo.Base.ViewServices.Navigation;
using BelteZo.Core.Helpers;
using BelteZo.Core.Services.HR;
using BelteZo.Core.Services.Login;
using BelteZo.Core.Services.Users;
using BelteZo.Localization;
using BelteZo.Models;
using BelteZo.Models.Api;
using BelteZo.Models.Consts;
using BelteZo.Models.HR;
using BelteZo.Models.HR.LeaveManagement;
using BelteZo.Models.KYC;
using BelteZo.Models.MoneyTransfer;
using Xamarin.Essentials;
using ProfileSetting = BelteZo.Models.Consts.ProfileSettings;
using BelteZo.Models.Navigation;
using BelteZo.Base.Monitoring;

namespace BelteZo.Core.Modules.MainMenu
{
	public class ProfileViewModel : ViewModelBase
	{
		#region Fields

		private readonly IUsersService _usersService;
		private readonly ILoginService _loginService;
		private readonly IDialogService _dialogService;
		/// <summary>
		/// Serves both HR paths: corporate subscription, probation status and leave balances.
		/// </summary>
		private readonly IHRService _leaveRequestsService;

		/// <summary>
		/// Backing list for ProfileSettings. LoadProfileSettings assigns this field directly and
		/// then raises the change notification itself.
		/// </summary>
		private IList<ProfileSettings> _profileSettings;
		private UserProfile _userProfile;

		/// <summary>
		/// Set once per start, from UserProfile.Nationality, after the profile has loaded.
		/// </summary>
		private string _userCountryCode2;

		#endregion

		#region Properties
		/// <summary>
		/// Bound from the view. Each command wraps one of the private Execute methods set up in the
		/// constructor.
		/// </summary>
		public readonly IAsyncCommand<ProfileSettings> NavigateToProfileSettingAsyncCommand;
        public readonly IAsyncCommand UpdateEmiratesIdAsyncCommand;
        public readonly IAsyncCommand LogoutAsyncCommand;
        public IList<ProfileSettings> ProfileSettings
        {
            get => _profileSettings;
            private set => Set(ref _profileSettings, value);
        }


        public UserProfile UserProfile
        {
            get => _userProfile;
            private set => Set(ref _userProfile, value);
        }

        public string UserCountryCode2
        {
            get => _userCountryCode2;
            private set => Set(ref _userCountryCode2, value);
        }

		public override string NavigationKey => "Profile";

		public ProfileViewModel(ITaskManagerFactory taskManagerFactory,
								INavigationService navigationService,
								IUsersService usersService,
								ILoginService loginService,
								IDialogService dialogService,
								IHRService leaveRequestsService) : base(taskManagerFactory, navigationService)
		{
			_usersService = usersService;
			_loginService = loginService;
			_dialogService = dialogService;
			_leaveRequestsService = leaveRequestsService;
			// The settings and logout commands route through TaskManager to get a cancellation
			// token. The Emirates ID command calls its method directly and takes no token.
			NavigateToProfileSettingAsyncCommand = Command<ProfileSettings>.Async(ExecuteNavigateToProfileSettingCommandAsync);
			UpdateEmiratesIdAsyncCommand = Command.Async(ExecuteUpdateEmiratesIdCommandAsync);
			LogoutAsyncCommand = Command.Async(ExecuteLogoutCommandAsync);
		}

		#endregion

		#region Overrides

		/// <summary>
		/// Order matters: the profile must be loaded before its nationality is read.
		/// LoadUserProfileAsync hands errors to ErrorHandler instead of throwing, so UserProfile
		/// can still be null here, hence the null-conditional.
		/// </summary>
		protected override async Task StartAsync(CancellationToken cancellationToken)
		{
			await base.StartAsync(cancellationToken);
			await LoadUserProfileAsync(cancellationToken);
			UserCountryCode2 = PopularCountries.GetCodeMapping(UserProfile?.Nationality);
		}
		/// <summary>
		/// Clears the backing fields directly rather than through the setters, so no
		/// property-change notifications fire during cleanup.
		/// </summary>
		public override void Cleanup()
		{
			_userProfile = null;
			_userCountryCode2 = null;
			_profileSettings = null;
			base.Cleanup();
		}

		#endregion

		#region Protected

		protected override string GetTitle()
			=> LocalizationHelpers.GetString(Strings.Profile);

		/// <summary>
		/// Back always goes to the Dashboard instead of returning to the previous screen.
		/// </summary>
		protected override Task ExecuteGoBackCommandAsync()
			=> NavigateToAsync(NavigationKeys.Dashboard, NavigationLink.Simple);

		#endregion

		#region Private

        /// <summary>
        /// Renewal of an Emirates ID that finishes back on this screen, because NavigationKey is
        /// "Profile". Passport is allowed here, while the UpdateEmiratesId list entry sets
        /// AllowPassport to false.
        /// </summary>
        private Task ExecuteUpdateEmiratesIdCommandAsync()
        {
            NavigationServiceParameters.KYC.IdentificationUpdateMode = IdentificationUpdateMode.Renewal;
            NavigationServiceParameters.KYC.IdentificationDocumentType = IdentificationDocumentType.EmiratesId;

            NavigationServiceParameters.KYC.FinishDestinationKey = NavigationKey;
            NavigationServiceParameters.KYC.AllowPassport = true;

            return StartFlowAsync(NavigationKeys.IdPhotoFront, WizardFlow.UpdateEmiratesId);
        }

		/// <summary>
		/// A phone number is required. If it is missing or blank, the generic error is shown and no
		/// flow starts. Otherwise it is passed to the wizard under the "PhoneNumber" parameter.
		/// </summary>
		private async Task ChangePasswordAsync(CancellationToken cancellationToken)
		{
			var phoneNumber = UserProfile?.PhoneNumber;
			if (string.IsNullOrWhiteSpace(phoneNumber))
			{
				await ErrorHandler.HandleErrorAsync("Generic", cancellationToken);
				return;
			}

			NavigationService.AddParameter("PhoneNumber", phoneNumber);
			await StartFlowAsync(NavigationKeys.PhoneNumber, WizardFlow.ChangePassword);
		}

		/// <summary>
		/// The wizard flow is stored before navigating so that the destination screen can read it
		/// on arrival.
		/// </summary>
		private async Task StartFlowAsync(string destinationKey, string wizardFlow)
		{
			NavigationServiceParameters.WizardFlow = wizardFlow;
			await NavigateToAsync(destinationKey, NavigationLink.Simple);
		}

		/// <summary>
		/// Command entry point: gets a cancellation token from TaskManager and forwards to the
		/// overload that does the dispatch.
		/// </summary>
		private async Task ExecuteNavigateToProfileSettingCommandAsync(ProfileSettings setting)
		{
			await TaskManager.ExecuteWithCancellationToken(ct => ExecuteNavigateToProfileSettingCommandAsync(setting, ct));
		}

		/// <summary>
		/// The order of Add calls is the display order. For example, a "DirectUser" on iOS with an
		/// email and an updatable Emirates ID gets 16 entries. A user with another role, no email
		/// and a non-updatable ID gets 9: the first three, then OnlinePurchaseLimits,
		/// ChangeMobileNumber, ChangePassword, AddEmail, ManageSubscriptions and EditBeneficiaries.
		/// </summary>
		private void LoadProfileSettings()
		{
			var isEmailUpdateMode = !string.IsNullOrWhiteSpace(UserProfile?.Email);

			_profileSettings = new List<ProfileSettings>()
			{
				ProfileSetting.AtmPin,
				ProfileSetting.BlockCard,
				ProfileSetting.ChangeLanguage
			};

			// The role check is an exact string match against "DirectUser". The HR entries,
			// RequestLeave and ViewPayslip, appear only for that role.
			if (UserProfile.Role == "DirectUser")
			{
				_profileSettings.Add(ProfileSetting.RequestLeave);
				_profileSettings.Add(ProfileSetting.ViewPayslip);
			}

			_profileSettings.Add(ProfileSetting.OnlinePurchaseLimits);

			_profileSettings.Add(ProfileSetting.ChangeMobileNumber);

			_profileSettings.Add(ProfileSetting.ChangePassword);

			// Whether an email exists decides which of the two entries is shown.
			// UpdateEmailAddressAsync applies the same blank check, so the entry and the mode it
			// opens agree.
			_profileSettings.Add(isEmailUpdateMode ? ProfileSetting.UpdateEmail : ProfileSetting.AddEmail);

			// A null status, or any value other than "ValidUpdatable", leaves the entry out.
			if (UserProfile?.EmiratesIdStatus?.EqualsCI("ValidUpdatable") ?? false)
				_profileSettings.Add(ProfileSetting.UpdateEmiratesId);

			_profileSettings.Add(ProfileSetting.ManageSubscriptions);

			_profileSettings.Add(ProfileSetting.EditBeneficiaries);

			if (UserProfile.Role == "DirectUser")
			{
				_profileSettings.Add(ProfileSetting.ReferralProgram);
				_profileSettings.Add(ProfileSetting.FeesAndCharges);
			}

			if (UserProfile.Role == "DirectUser")
				_profileSettings.Add(ProfileSetting.ProvideFeedback);

			// Account deletion is offered only to a "DirectUser" on iOS.
			if (UserProfile.Role == "DirectUser" && Globals.DevicePlatform == DevicePlatform.iOS)
				_profileSettings.Add(ProfileSetting.DeleteAccount);

			// Needed because _profileSettings was replaced without going through the property
			// setter.
			RaisePropertyChanged(nameof(ProfileSettings));
		}

		/// <summary>
		/// Both AddEmail and UpdateEmail arrive here. The mode is recomputed from the current
		/// profile email rather than taken from which entry was tapped.
		/// </summary>
		private Task UpdateEmailAddressAsync()
		{
			NavigationServiceParameters.EmailUpdateMode = string.IsNullOrWhiteSpace(UserProfile?.Email)
				? EmailUpdateMode.Add
				: EmailUpdateMode.Update;
			return NavigateToAsync(NavigationKeys.Email, NavigationLink.Simple);
		}

		/// <summary>
		/// Command entry point: wraps the logout overload with a TaskManager cancellation token.
		/// </summary>
		private async Task ExecuteLogoutCommandAsync()
		{
			await TaskManager.ExecuteWithCancellationToken(ct => ExecuteLogoutCommandAsync(ct));
		}
		/// <summary>
		/// Ok is the second button, "Logout". Any other response, including dismissing the
		/// dialog, does nothing.
		/// </summary>
		private async Task ExecuteLogoutCommandAsync(CancellationToken cancellationToken)
		{
			var message = LocalizationHelpers.GetString(nameof(Strings.CTA_Logout_Message));
			var cancell = LocalizationHelpers.GetString(nameof(Strings.CTA_NotNow));
			var logout = LocalizationHelpers.GetString(nameof(Strings.CTA_Logout));
			// Empty title, with "Not now" as the cancel button and "Logout" as the confirm button,
			// which maps to Ok.
			var dialogResponse = await _dialogService.ShowAsync(string.Empty, message, cancell, logout, false, cancellationToken);

			if (dialogResponse == DialogResponse.Ok)
			{
				try
				{
					// A failed revoke is only reported to EventTracker. The user sees no error,
					// and local logout still follows.
					await _usersService.RevokeTokenAsync(cancellationToken);
				}
				catch (Exception ex)
				{
					await EventTracker.ErrorAsync(ex);
				}

				// Whether or not the server-side token revoke succeeded, always reset local state.
				await _loginService.LogoutAsync(LogoutReasons.UserLogoutSelection);
			}
		}

		/// <summary>
		/// The origin and destination parameters are set before any branch, so whichever screen is
		/// reached returns to Profile.
		/// </summary>
		private async Task ShowAtmPinAsync(CancellationToken cancellationToken)
		{
			NavigationServiceParameters.PinReveal.Origin = NavigationKeys.Profile;
			EventTracker?.Log(EventNames.atmpin_profile);
			NavigationService.AddParameter(NavigationServiceParameters.PinReveal.Destination, NavigationKeys.Profile);
			NavigationServiceParameters.CardPlasticType = UserProfile.CardPlasticType;

			// An active block sends the user to the try-again screen. For example, a block ending
			// at 10:05 UTC, checked at 10:00 UTC, means "try again". An end time at or before now
			// falls through to the identification checks.
			if (UserProfile.AtmPinBlockEndDate.HasValue)
			{
				if (UserProfile.AtmPinBlockEndDate.Value.Ticks > DateTime.UtcNow.Ticks)
				{
					await NavigateToAsync(NavigationKeys.PinRevealTryAgain, NavigationLink.Simple);
					return;
				}
			}

			// A user who passes IsIdentificationValid but has IsVerified false gets a generic error
			// instead of the requirements screen.
			if (IdentificationHelpers.IsIdentificationValid(UserProfile))
			{
				if (!UserProfile.IsVerified)
				{
					await ErrorHandler.HandleErrorAsync("Generic", cancellationToken);
				}
				else
				{
					await NavigateToAsync(NavigationKeys.PinRevealRequirements, NavigationLink.Simple);
				}
			}
			else if (IdentificationHelpers.IsUserIdValidating(UserProfile))
			{
				await NavigateToAsync(NavigationKeys.PinRevealCongratulations, NavigationLink.Simple);
			}
			else
			{
				// Neither valid nor validating, so the user must first update the Emirates ID.
				await StartUpdateIdFlowAsync();
			}
		}

		/// <summary>
		/// Reads the cached profile, not a fresh one. Errors from the load or from building the
		/// settings go to ErrorHandler, and the finally block keeps the busy counter balanced.
		/// </summary>
		private async Task LoadUserProfileAsync(CancellationToken cancellationToken)
		{
			try
			{
				IncrementBusyCounter();
				UserProfile = await _usersService.GetUserProfileFromCacheAsync(cancellationToken);
				LoadProfileSettings();
			}
			catch (Exception ex)
			{
				await ErrorHandler.HandleErrorAsync(ex, cancellationToken);
			}
			finally
			{
				DecrementBusyCounter();
			}
		}

		/// <summary>
		/// The PIN-reveal variant of the ID update: it uses its own wizard flow, starts at
		/// PrepareSignUp instead of the photo screen, allows a passport, and finishes back on
		/// Profile.
		/// </summary>
		private async Task StartUpdateIdFlowAsync()
		{
			NavigationServiceParameters.WizardFlow = WizardFlow.PinRevealUpdateEmiratesId;
			NavigationServiceParameters.KYC.FinishDestinationKey = NavigationKeys.Profile;
			NavigationServiceParameters.KYC.IdentificationUpdateMode = IdentificationUpdateMode.Renewal;
			NavigationServiceParameters.KYC.AllowPassport = true;
			NavigationServiceParameters.KYC.IdentificationDocumentType = IdentificationDocumentType.EmiratesId;

			await NavigateToAsync(NavigationKeys.PrepareSignUp, NavigationLink.Simple);
		}

		/// <summary>
		/// Every selection is logged with the setting's name before dispatch. A setting with no
		/// matching case does nothing after logging. Exceptions are only sent to EventTracker here,
		/// while the HR helpers show theirs through ErrorHandler. The HR helpers also raise the
		/// busy counter again, and each one releases its own increment.
		/// </summary>
		private async Task ExecuteNavigateToProfileSettingCommandAsync(ProfileSettings setting, CancellationToken cancellationToken)
        {
            try
            {
                IncrementBusyCounter();
				var data = new Dictionary<string, string>() { { "Profile Setting", setting.ToString() } };
				EventTracker.Log(EventNames.profile_setting_selected, data);
				switch (setting)
                {
                    case ProfileSetting.ChangeMobileNumber:
                        await StartFlowAsync(NavigationKeys.SelectCardType, WizardFlow.ChangeMobileNumber);
                        break;

                    case ProfileSetting.ChangePassword:
                        await ChangePasswordAsync(cancellationToken);
                        break;

                    case ProfileSetting.OnlinePurchaseLimits:
                        await NavigateToAsync(NavigationKeys.OnlinePurchaseLimits, NavigationLink.Simple);
                        break;

                    case ProfileSetting.ProvideFeedback:
                        EventTracker?.Log(EventNames.profile_whatsapp);
                        await NavigateToAsync(NavigationKeys.ContactUs, NavigationLink.Simple);
                        break;

                    case ProfileSetting.DeleteAccount:
                        EventTracker?.Log(EventNames.Profile_Deleteaccount);
                        await NavigateToAsync(NavigationKeys.DeleteAccount, NavigationLink.Simple);
                        break;

                    case ProfileSetting.AddEmail:
                    case ProfileSetting.UpdateEmail:
                        await UpdateEmailAddressAsync();
                        break;

                    case ProfileSetting.UpdateEmiratesId:
                        // Unlike the UpdateEmiratesIdAsyncCommand path, this entry does not allow
                        // a passport.
                        NavigationServiceParameters.KYC.FinishDestinationKey = NavigationKey;
                        NavigationServiceParameters.KYC.IdentificationUpdateMode = IdentificationUpdateMode.Renewal;
                        NavigationServiceParameters.KYC.IdentificationDocumentType = IdentificationDocumentType.EmiratesId;
                        NavigationServiceParameters.KYC.AllowPassport = false;
                        await StartFlowAsync(NavigationKeys.IdPhotoFront, WizardFlow.UpdateEmiratesId);
                        break;

                    case ProfileSetting.ManageSubscriptions:
                        EventTracker?.Log(EventNames.profile_manage_sub);
                        await NavigateToAsync(NavigationKeys.ManageSubscriptions, NavigationLink.Simple);
                        break;

                    case ProfileSetting.EditBeneficiaries:
                        await NavigateToAsync(NavigationKeys.EditBeneficiaries, NavigationLink.Simple);
                        break;

                    case ProfileSetting.BlockCard:
                        await NavigateToAsync(NavigationKeys.BlockCard, NavigationLink.Simple);
                        break;

                    case ProfileSetting.AtmPin:
                        await ShowAtmPinAsync(cancellationToken);
                        break;

                    case ProfileSetting.FeesAndCharges:
                        // The only setting opened as a modal rather than a simple push.
                        await NavigateToAsync(NavigationKeys.FeesAndCharges, NavigationLink.Modal);
                        break;

                    case ProfileSetting.ChangeLanguage:
                        EventTracker?.Log(EventNames.Change_Lang);
                        // Tells the shared language screen that it is choosing the app language.
                        NavigationService.AddParameter("SelectLanguage", "AppLanguage");
                        await NavigateToAsync(NavigationKeys.SelectLanguage, NavigationLink.Simple);
						break;

                    case ProfileSetting.ReferralProgram:
                        EventTracker?.Log(EventNames.profile_referral);
                        await NavigateToAsync(NavigationKeys.ReferralProgramInvite, NavigationLink.Simple);
                        break;

                    case ProfileSetting.ViewPayslip:
                        EventTracker?.Log(EventNames.HR.hr_payslips_getpayslips_profile);
                        await TryViewPayslipsAsync(cancellationToken);
                        break;

                    case ProfileSetting.RequestLeave:
                        EventTracker?.Log(EventNames.HR.hr_leaverequest_requestleave_profile);
                        await TryRequestLeaveAsync(cancellationToken);
                        break;
                }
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
        /// Checks run in order: corporate subscription, then probation, then leave balances, and
        /// only then navigation with the balances passed as a parameter. The status starts as
        /// ApiError, so a failure before the subscription answer reports ApiError.
        /// </summary>
        private async Task TryRequestLeaveAsync(CancellationToken cancellationToken)
        {
            var subscriptionStatus = HRSubscriptionStatus.ApiError;
            try
            {
                IncrementBusyCounter();
                var isSubscribed = await _leaveRequestsService.GetIsCorporateSubscribedAsync(cancellationToken);
                subscriptionStatus = isSubscribed ? HRSubscriptionStatus.Subscribed : HRSubscriptionStatus.NotSubscribed;
                if (isSubscribed)
                {
                    var probationStatus = await _leaveRequestsService.GetProbationStatus(cancellationToken);

                    // A null probation status is treated like a missing HR profile. The error is
                    // logged and the no-profile dialog is shown.
                    if (probationStatus == null)
                    {
                        await EventTracker?.ErrorAsync("null probation status");
                        var message = LocalizationHelpers.GetString(Strings.LeaveRequests_NoProfileError);
                        await _dialogService.ShowAsync(message, Strings.CTA_Ok, cancellationToken);
                        // Early returns still run the finally block. In this case the reported
                        // status is Subscribed.
                        return;
                    }

                    if (probationStatus.IsInProbation)
                    {
                        var title = LocalizationHelpers.GetString(Strings.LeaveRequests_ProbationError_Title);
                        var message = LocalizationHelpers.GetString(Strings.LeaveRequests_ProbationError);
                        await _dialogService.ShowAsync(title, message, Strings.CTA_Ok, cancellationToken);
                        return;
                    }

                    var leaveBalances = await _leaveRequestsService.GetLeavesBalanceAsync(cancellationToken);

                    // Null and empty balance lists are both treated as a missing HR profile.
                    if (leaveBalances == null || leaveBalances.Count == 0)
                    {
                        var message = LocalizationHelpers.GetString(Strings.LeaveRequests_NoProfileError);
                        await _dialogService.ShowAsync(message, Strings.CTA_Ok, cancellationToken);
                        return;
                    }

                    NavigationService.AddParameter(NavigationServiceParameters.HR.LeaveManagement.LeavesBalance, leaveBalances);
                    await NavigateToAsync(NavigationKeys.HR.LeaveManagement.LeaveRequestsMain, NavigationLink.Simple);
                }
                else
                {
                    // Unsubscribed users see the same not-subscribed screen that the payslips path
                    // uses.
                    await NavigateToAsync(NavigationKeys.HR.PayslipsNotSubscribed, NavigationLink.Simple);
                }
            }
            catch (Exception ex)
            {
                // This overrides any earlier result. For example, if the subscription call
                // succeeds but the balance call throws, ApiError is reported, not Subscribed.
                subscriptionStatus = HRSubscriptionStatus.ApiError;
                await ErrorHandler.HandleErrorAsync(ex, cancellationToken);
            }
            finally
            {
                // Runs on every path, so the tracked HRSubscriptionStatus reflects the latest
                // attempt.
                await EventTracker.UpdateUserProfileAsync(
                    new Dictionary<string, string>() { ["HRSubscriptionStatus"] = subscriptionStatus.ToString() });
                DecrementBusyCounter();
            }
        }

        /// <summary>
        /// A simpler form of the leave flow: only the subscription answer decides between the
        /// payslips list and the not-subscribed screen.
        /// </summary>
        private async Task TryViewPayslipsAsync(CancellationToken cancellationToken)
        {
            var subscriptionStatus = HRSubscriptionStatus.ApiError;
            try
            {
                IncrementBusyCounter();
                var isSubscribed = await _leaveRequestsService.GetIsCorporateSubscribedAsync(cancellationToken);
                subscriptionStatus = isSubscribed ? HRSubscriptionStatus.Subscribed : HRSubscriptionStatus.NotSubscribed;
                var destination = isSubscribed ? NavigationKeys.HR.AllPayslips : NavigationKeys.HR.PayslipsNotSubscribed;
                await NavigateToAsync(destination, NavigationLink.Simple);
            }
            catch (Exception ex)
            {
                // Any failure, including one during navigation after a successful check, is
                // reported as ApiError.
                subscriptionStatus = HRSubscriptionStatus.ApiError;
                await ErrorHandler.HandleErrorAsync(ex, cancellationToken);
            }
            finally
            {
                await EventTracker.UpdateUserProfileAsync(
                    new Dictionary<string, string>() { ["HRSubscriptionStatus"] = subscriptionStatus.ToString() });
                DecrementBusyCounter();
            }
        }

		#endregion
	}
}
