/*
 * Checks a scanned two-sided identity document before the back-side camera screen lets navigation
 * go on. After the base checks pass, it sends the front scan name from navigation and the back
 * scan name from the image quality result to an extraction service. It then runs the result
 * through ordered checks: passport redirect, expiry, validity and eligibility. Each failed check
 * shows a dialog or error and returns false. Only an "Eligible" result is stored as the
 * "IdentificationData" parameter, and the next screen is always "CheckUserData".
 */
using BelteZo.Base.Services.Essentials;
using BelteZo.Base.Services.Helpers;
using BelteZo.Base.Utilities;
using BelteZo.Base.ViewServices;
using BelteZo.Base.ViewServices.Navigation;
using BelteZo.Core.Services.Identification;
using BelteZo.Core.Services.SignUp;
using BelteZo.Core.Services.Users;
using BelteZo.Localization;
using BelteZo.Models;
using BelteZo.Models.Consts;
using BelteZo.Models.KYC;
using System;
using System.Threading;
using System.Threading.Tasks;
using Xamarin.Essentials;

namespace BelteZo.Core.Modules.Camera
{
	public class CameraBackViewModel : CameraViewModelBase
	{
		private readonly ISignUpService _signupService;
		private readonly IUsersService _usersService;
		private readonly IPlatformService _platformService;

		public override string NavigationKey => "CameraBack";

		public CameraBackViewModel(IUsersService usersService,
			IPlatformService platformService,
			ITaskManagerFactory taskManagerFactory,
			INavigationService navigationService,
			ISignUpService signupService,
			IPermissionsService permissionsService,
			IDialogService dialogService,
			IIdentificationService identificationService)
			: base(taskManagerFactory, navigationService, permissionsService, signupService, identificationService, dialogService)
		{
			_signupService = signupService;
			_usersService = usersService;
			_platformService = platformService;
		}

		protected override async Task<bool> ShouldPerformNavigationAsync(CancellationToken cancellationToken)
		{
			// The counter goes up before the base check, so that early-return branch must lower it
			// itself. It sits outside the try, whose finally lowers it on every other exit.
			IncrementBusyCounter();

			if (!await base.ShouldPerformNavigationAsync(cancellationToken))
			{
				DecrementBusyCounter();
				return false;
			}

			try
			{
				// Update mode extracts through the sign-up service with the OTP and phone number
				// from navigation; New and Renewal use the identification service without them.
				var flow = NavigationServiceParameters.KYC.IdentificationUpdateMode;
				var frontScanFileName = NavigationService.GetParameter("FrontScanFileName");
				var backScanFileName = ImageQualityResponse.FileName;

				ScanEmiratesIdResponse identificationData = null;

				// If the flow matches neither case, identificationData stays null and the IsValid
				// check below reports the scan as unreadable.
				switch (flow)
				{
					case IdentificationUpdateMode.Update:
						{
							var phoneNumber = NavigationService.GetParameter("PhoneNumber");
							var otpCode = NavigationService.GetParameter("OtpCode");

							identificationData = await _signupService.ExtractDataAsync(frontScanFileName, backScanFileName, otpCode, phoneNumber, IdentificationDocumentType.EmiratesId, cancellationToken);
							break;
						}
					case IdentificationUpdateMode.New:
					case IdentificationUpdateMode.Renewal:
						{
							identificationData = await IdentificationService.ExtractDataAsync(frontScanFileName, backScanFileName, IdentificationDocumentType.EmiratesId, cancellationToken);
							break;
						}
				}

				// Passport redirect is tested before expiry, so a result with both flags goes to
				// the passport front photo rather than the expiry error. The document type is
				// switched first so that step scans a passport.
				if (identificationData?.RedirectToPassportFlow == true)
				{
					await DialogService.ShowAsync(
						LocalizationHelpers.GetError("Expired_EID_Validation_Message"),
						LocalizationHelpers.GetError("Expired_EID_Passport_Upload_Message"),
						LocalizationHelpers.GetString("Upload_Passport"), cancellationToken);

					NavigationServiceParameters.KYC.IdentificationDocumentType = IdentificationDocumentType.Passport;
					await NavigateToAsync("IdPhotoFront", NavigationLink.Simple);
					return false;
				}

				if (identificationData?.IsExpired == true)
				{
					await EventTracker?.ErrorAsync("EidUpload_Expired_Error", null);
					await ShowErrorAsync(LocalizationHelpers.GetError("EidUpload_Expired_Error"), cancellationToken);
					return false;
				}

				// Past this check identificationData is known to be non-null, so Eligibility is
				// read below without a null guard.
				if (identificationData?.IsValid != true)
				{
					ErrorParams = new() { { "Error Type", "unclear" } };
					await ShowErrorAsync(LocalizationHelpers.GetError("EmiratesIdUnreadable"), cancellationToken);
					return false;
				}

				var eligibility = identificationData.Eligibility;

				if (eligibility.EqualsCI("Mismatch"))
				{
					ErrorParams = new() { { "Error Type", LocalizationHelpers.GetError("EmiratesIdMismatch") } };
					await ShowErrorAsync(LocalizationHelpers.GetError("EmiratesIdMismatch"), cancellationToken);
					return false;
				}

				// Only this branch resets ErrorCount and logs its own event with the device model.
				// With no cached profile or the role ExchangeHouseUser, a two-button dialog dials
				// the support number when the response is Ok. Any other profile gets a one-button
				// dialog and then the ContactUs screen.
				if (eligibility.EqualsCI("AssociatedWithAnotherUser"))
				{
					ErrorCount = 0;
					ErrorParams = new() { { "Error Type", "exists" } };
					ErrorParams["Phone Model"] = DeviceInfo.Model;
					EventTracker?.Log("kyc_back_eid_error", ErrorParams);

					var profile = await _usersService.GetUserProfileFromCacheAsync(cancellationToken);

					if (profile == null || profile.Role.EqualsCI("ExchangeHouseUser"))
					{
						var dialogResponse = await DialogService.ShowAsync(
							null,
							LocalizationHelpers.GetError("EmiratesIdAssociatedWithAnotherUser"),
							LocalizationHelpers.GetString("CTA_Ok"),
							LocalizationHelpers.GetString("CTA_ContactUs"),
							false, cancellationToken);

						if (dialogResponse == DialogResponse.Ok)
						{
							await _platformService.DialPhoneNumberAsync("+971 6000 00000");
						}
					}
					else
					{
						await DialogService.ShowAsync(
							LocalizationHelpers.GetError("EmiratesIdAssociatedWithAnotherUser"),
							LocalizationHelpers.GetString("CTA_ContactUs"), cancellationToken);

						await NavigateToAsync("ContactUs", NavigationLink.Simple);
					}

					return false;
				}

				// Any eligibility other than the three strings handled, compared
				// case-insensitively, ends here. The raw value is shown, e.g. "Unknown
				// eligibility: Pending".
				if (!eligibility.EqualsCI("Eligible"))
				{
					ErrorParams = new() { { "Error Type", "not eligible" } };
					await ShowErrorAsync($"Unknown eligibility: {eligibility}", cancellationToken);
					return false;
				}

				NavigationService.AddParameter("IdentificationData", identificationData);
				return true;
			}
			catch (Exception e)
			{
				ErrorParams = new() { { "Error Type", $"{e.Message}" } };
				await ShowErrorAsync(e, cancellationToken);
				return false;
			}
			finally
			{
				DecrementBusyCounter();
			}
		}

		/// <summary>
		/// The destination key passed in is ignored; this screen always continues to
		/// "CheckUserData".
		/// </summary>
		protected override Task NavigateNextAsync(string destinationKey, CancellationToken cancellationToken)
		{
			return base.NavigateNextAsync("CheckUserData", cancellationToken);
		}
	}
}
