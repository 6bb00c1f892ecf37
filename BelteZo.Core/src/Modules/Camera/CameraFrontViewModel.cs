/*
 * Runs the front-side camera step of identity capture, choosing the next page by the document type
 * held in the static KYC navigation parameters. For a passport, ShouldPerformNavigationAsync first
 * runs TryValidatePassportAsync, which sends the scan's file name to an extraction call and checks
 * the returned redirect flag, expiry, validity and eligibility. Only an "Eligible" result lets
 * navigation continue; every other outcome shows a dialog or error, or opens another page, and
 * returns false. Validation stores the scan file name and extracted data as navigation parameters,
 * and NavigateNextAsync adds the captured image alongside them.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using BelteZo.Base.Services.Essentials;
using BelteZo.Base.Utilities;
using BelteZo.Base.ViewModels;
using BelteZo.Base.ViewServices;
using BelteZo.Base.ViewServices.Navigation;
using BelteZo.Core.Services.SignUp;
using BelteZo.Models;
using BelteZo.Models.KYC;
using BelteZo.Localization;
using BelteZo.Core.Services.Identification;
using BelteZo.Base.Services.Helpers;
using BelteZo.Core.Services.Users;
using BelteZo.Models.Consts;
using BelteZo.Models.Navigation;
using BelteZo.Base.Monitoring;

namespace BelteZo.Core.Modules.Camera;

public class CameraFrontViewModel : CameraViewModelBase
{
    /// <summary>
    /// Used only in the passport check, to read the cached profile when a passport belongs to
    /// another user.
    /// </summary>
    private readonly IUsersService _usersService;
    /// <summary>
    /// Used only to dial the fixed contact number from the associated-with-another-user dialog.
    /// </summary>
    private readonly IPlatformService _platformService;

    public override string NavigationKey => NavigationKeys.CameraFront;

    public CameraFrontViewModel(IUsersService usersService,
        IPlatformService platformService,
        ITaskManagerFactory taskManagerFactory,
        INavigationService navigationService,
        ISignUpService signupService,
        IIdentificationService identificationService,
        IPermissionsService permissionsService,
        IDialogService dialogService) :
        base(taskManagerFactory,
            navigationService,
            permissionsService,
            signupService,
            identificationService,
            dialogService)
    {
        _usersService = usersService;
        _platformService = platformService;
    }

    /// <summary>
    /// destinationKey is not used: Emirates ID goes to the front confirmation page and a passport
    /// to the user-data check page, while any other document type adds the image parameter but
    /// navigates nowhere.
    /// </summary>
    protected override async Task NavigateNextAsync(string destinationKey, CancellationToken cancellationToken)
    {
        // The captured image is passed as a Base64 string under the KYC image key, and it is set
        // before either branch so both destinations can read it.
        NavigationService.AddParameter(NavigationServiceParameters.KYC.ImageString, ImageBase64);
        if (NavigationServiceParameters.KYC.IdentificationDocumentType == IdentificationDocumentType.EmiratesId)
        {
            await base.NavigateNextAsync(NavigationKeys.CameraFrontConfirmation, cancellationToken);
        }
        else if (NavigationServiceParameters.KYC.IdentificationDocumentType == IdentificationDocumentType.Passport)
        {
            await base.NavigateNextAsync(NavigationKeys.CheckUserData, cancellationToken);
        }
    }

    /// <summary>
    /// The base result gates everything: when it is false, the passport is never sent for
    /// extraction, and for non-passport documents the base result is returned unchanged.
    /// </summary>
    protected override async Task<bool> ShouldPerformNavigationAsync(CancellationToken cancellationToken)
    {
        bool shouldPerformNavigation = await base.ShouldPerformNavigationAsync(cancellationToken);
        if (shouldPerformNavigation && NavigationServiceParameters.KYC.IdentificationDocumentType == IdentificationDocumentType.Passport)
        {
            shouldPerformNavigation = await TryValidatePassportAsync(cancellationToken);
        }

        return shouldPerformNavigation;
    }

    /// <summary>
    /// Returns true only when extraction succeeds with eligibility "Eligible", compared
    /// case-insensitively; each rejection shows feedback and returns false, and any exception is
    /// shown as an error and also yields false.
    /// </summary>
    private async Task<bool> TryValidatePassportAsync(CancellationToken cancellationToken)
    {
        try
        {
            // Paired with the decrement in finally, so the busy state is released on every return
            // and on exceptions.
            IncrementBusyCounter();
            EventTracker?.Log(EventNames.kyc_passport_upload);

            // The file name comes from the earlier image-quality response and may be null; both
            // extraction calls pass null as the second scan argument, so only the front scan is
            // sent.
            string? frontScanFileName = ImageQualityResponse?.FileName;
            ScanEmiratesIdResponse? idGlassTechResponse = null;
            // Update mode and dry-account upgrade go through the sign-up service with the OTP
            // and phone number from navigation, and every other mode goes through the
            // identification service.
            switch (EmiratesIdUpdateMode)
            {
                case IdentificationUpdateMode.Update:
                case IdentificationUpdateMode.UpgradeFromDryAccount:
                    string? otpCode = NavigationService.GetParameter("OtpCode");
                    string? phoneNumber = NavigationService.GetParameter("PhoneNumber");
                    idGlassTechResponse =
                        await SignupService.ExtractDataAsync(frontScanFileName,
                            null,
                            otpCode,
                            phoneNumber,
                            IdentificationDocumentType.Passport,
                            cancellationToken);
                    break;
                default:
                    idGlassTechResponse =
                        await IdentificationService.ExtractDataAsync(frontScanFileName,
                            null,
                            IdentificationDocumentType.Passport,
                            cancellationToken);
                    break;
            }

            // The checks run in a fixed order: passport-flow redirect, expiry, validity, then
            // eligibility. A null response skips the first two checks and is rejected at the
            // validity check as unreadable.
            if (idGlassTechResponse?.RedirectToPassportFlow == true)
            {
                await DialogService.ShowAsync(LocalizationHelpers.GetError("Expired_EID_Validation_Message"),
                    LocalizationHelpers.GetError("Expired_EID_Passport_Upload_Message"),
                    LocalizationHelpers.GetString("Upload_Passport"),
                    cancellationToken);
                
                //Redirect to passport flow… 
                NavigationServiceParameters.KYC.IdentificationDocumentType = IdentificationDocumentType.Passport;
                // The photo page opens again on top, now asking for a passport.
                await NavigateToAsync(NavigationKeys.IdPhotoFront, NavigationLink.Simple);
                // Returning false stops the current navigation, because the redirect has already
                // opened the photo page.
                return false;
            }
            if (idGlassTechResponse?.IsExpired == true)
            {
                await EventTracker?.ErrorAsync("EidUpload_Expired_Error")!;
                await ShowErrorAsync(LocalizationHelpers.GetError("EidUpload_Expired_Error"), cancellationToken);
                return false;
            }
            if (idGlassTechResponse?.IsValid != true)
            {
                await ShowErrorAsync(LocalizationHelpers.GetError("KYC_PassportUnreadable"), cancellationToken);
                return false;
            }
            string eligibility = idGlassTechResponse.Eligibility!;
            // Eligibility is compared case-insensitively, so "mismatch" and "Mismatch" both
            // reject.
            if (StringsHelpers.EqualsCI(eligibility, "Mismatch"))
            {
                await ShowErrorAsync(LocalizationHelpers.GetError("KYC_PassportMismatch"), cancellationToken);
                return false;
            }
            if (StringsHelpers.EqualsCI(eligibility, "AssociatedWithAnotherUser"))
            {
                // Unlike the other rejections, this case resets ErrorCount before the user is sent
                // toward support.
                ErrorCount = 0;
                var userProfile = await _usersService.GetUserProfileFromCacheAsync(cancellationToken);
                // A missing cached profile or the exchange-house role gets a two-button dialog,
                // which dials the fixed number only when it returns DialogResponse.Ok. Any other
                // role sees a one-button notice and is then taken to the contact-us page.
                if (userProfile == null || StringsHelpers.EqualsCI(userProfile.Role, Models.Api.UserProfile.Roles.ExchangeHouseUser))
                {
                    if (await DialogService.ShowAsync(null, LocalizationHelpers.GetError("KYC_PassportAssociatedWithAnotherUser"),
                        LocalizationHelpers.GetString("CTA_Ok"),
                        LocalizationHelpers.GetString("CTA_ContactUs"), false, cancellationToken) == DialogResponse.Ok)
                    {
                        await _platformService.DialPhoneNumberAsync("+000 0000 00000");
                    }
                }
                else
                {
                    await DialogService.ShowAsync(LocalizationHelpers.GetError("KYC_PassportAssociatedWithAnotherUser"),
                        LocalizationHelpers.GetString("CTA_ContactUs"),
                        cancellationToken);
                    //Navigate to contact us message page
                    await NavigateToAsync(NavigationKeys.ContactUs, NavigationLink.Simple);
                }
                return false;
            }
            // Any eligibility string other than the three handled values is rejected and shown
            // verbatim in the error.
            if (!StringsHelpers.EqualsCI(eligibility, "Eligible"))
            {
                await ShowErrorAsync($"Unknown eligibility: {eligibility}", cancellationToken);
                return false;
            }
            // These parameters carry the scan file name and the full extraction response forward
            // for the following pages.
            NavigationService.AddParameter(NavigationServiceParameters.KYC.FrontScanFileName, frontScanFileName);
            NavigationService.AddParameter(NavigationServiceParameters.KYC.IdentificationData, idGlassTechResponse);            
            return true;
        }
        catch (Exception ex)
        {
            await ShowErrorAsync(ex, cancellationToken);
            return false;
        }
        finally
        {
            // The image is cleared and the busy counter released on every exit, including success
            // and exceptions.
            ImageBase64 = null;
            DecrementBusyCounter();
        }
    }
}
