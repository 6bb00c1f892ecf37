/*
 * Runs the wizard step where the user captures the front of an identity document, either an
 * Emirates ID or a passport, and turns that image into identification data. StartAsync loads the
 * document type and update mode from the shared KYC navigation parameters, and validation depends
 * on both. The DocumentType setter writes the type back to those parameters and refreshes both
 * titles. Next either opens the camera or shows a popup menu, whose choice comes back through
 * OnPopupMenuOptionSelectedAsync. A base64 image then goes through a quality check and a data
 * extraction, using the service chosen by the update mode, and the eligibility result picks the
 * next screen or an error. ShowErrorAsync counts failures across attempts and leaves the flow once
 * the count reaches three.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using System.Collections.Generic;
using Xamarin.Essentials;
using BelteZo.Models;
using BelteZo.Models.Api;
using BelteZo.Models.KYC;
using BelteZo.Models.Consts;
using BelteZo.Models.PopupMenu;
using BelteZo.Localization;
using BelteZo.Base.Commands;
using BelteZo.Base.Services;
using BelteZo.Core.Modules.Base;
using BelteZo.Base.ViewServices;
using BelteZo.Base.Utilities;
using BelteZo.Base.ViewServices.Navigation;
using BelteZo.Base.Services.Helpers;
using BelteZo.Core.Services.Login;
using BelteZo.Core.Services.Users;
using BelteZo.Core.Services.SignUp;
using BelteZo.Core.Services.Identification;

namespace BelteZo.Core.Modules.SignUp
{
    public class IdPhotoFrontViewModel : WizardStepViewModelBase, IPopupMenuDelegate
    {
        #region private

        /// <summary>
        /// Offers the passport route only when the KYC parameters allow it, the cached profile is
        /// not verified, and both the Emirates ID and passport statuses equal "Missing" ignoring
        /// case. A null cached profile makes both status checks false, so the result is false.
        /// Example: AllowPassport true, IsVerified false, EmiratesIdStatus "missing" and
        /// PassportStatus "MISSING" gives true.
        /// </summary>
        async Task<bool> CanUsePassportForIdentificationAsync(CancellationToken cancellationToken)
        {
            var userProfile = await _usersService.GetUserProfileFromCacheAsync(cancellationToken);
            var isVerified = userProfile?.IsVerified ?? false;
            bool emiratesIdStatus = userProfile?.EmiratesIdStatus.EqualsCI("Missing") == true;
            var passportStatus = userProfile?.PassportStatus.EqualsCI("Missing") == true;

            return NavigationServiceParameters.KYC.AllowPassport && !isVerified && emiratesIdStatus && passportStatus;
        }
        private readonly ILoginService _loginService;
        private readonly IPlatformService _platformService;
        private readonly IUsersService _usersService;
        private readonly IDialogService _dialogService;
        private readonly ISignUpService _signupService;
        private readonly IIdentificationService _identificationService;
        /// <summary>
        /// Counts the errors shown with a Try Again button. ShowErrorAsync raises it, and once it
        /// reaches three the next error leaves the flow. Only the AssociatedWithAnotherUser branch
        /// resets it to zero.
        /// </summary>
        private int _errorCount;
        /// <summary>
        /// Copied from the KYC parameters in StartAsync. It applies to passports as well as
        /// Emirates IDs and selects the quality and extraction services and the exit screen after
        /// too many errors.
        /// </summary>
        private IdentificationUpdateMode _emiratesIdUpdateMode;
        private IdentificationDocumentType _documentType;

        #endregion

        /// <summary>
        /// Filled by the gallery picker and cleared in the finally block of every validation run.
        /// </summary>
        public string ImageBase64 { get; private set; }

        public IdentificationDocumentType DocumentType
        {
            get => _documentType;
            // Title and StepWizardTitle are both computed from the document type, so both are
            // raised on every set. Writing the value to the shared KYC parameters keeps later
            // screens and ShowErrorAsync(Exception) on the same document type.
            private set
            {
                Set(ref _documentType, value);
                RaisePropertyChanged(nameof(Title));
                RaisePropertyChanged(nameof(StepWizardTitle));
                NavigationServiceParameters.KYC.IdentificationDocumentType = value;
            }
        }

        public IAsyncCommand HelpAsyncCommand { get; }
        public override string NavigationKey => "IdPhotoFront";
        public IAsyncCommand<string> ValidateIdentityImageAsyncCommand { get; }

        public IdPhotoFrontViewModel(
            IPlatformService platformService,
            ITaskManagerFactory taskManagerFactory,
            INavigationService navigationService,
            IUsersService usersService,
            IDialogService dialogService,
            ISignUpService signUpService,
            ILoginService loginService,
            IIdentificationService identificationService)
            : base(taskManagerFactory, navigationService)
        {
            _usersService = usersService;
            _dialogService = dialogService;
            _signupService = signUpService;
            _identificationService = identificationService;
            _loginService = loginService;
            _platformService = platformService;
            CanContinue = true;

            HelpAsyncCommand = Command.Async(ExecuteHelpCommandAsync);
            ValidateIdentityImageAsyncCommand = Command<string>.Async(ExecuteValidateIdentityImageCommandAsync);
        }

        protected override async Task StartAsync(CancellationToken cancellationToken)
        {
            await base.StartAsync(cancellationToken);

            // Only the SignUp wizard flow sets progress to 80; other flows keep whatever the base
            // set.
            if (NavigationServiceParameters.WizardFlow == "SignUp")
            {
                StepsProgress = 80;
            }

            CanContinue = true;
            // Read again on every start, so a re-entry after RedirectToPassportFlow switched the
            // parameter to Passport opens as a passport step.
            DocumentType = NavigationServiceParameters.KYC.IdentificationDocumentType;
            _emiratesIdUpdateMode = NavigationServiceParameters.KYC.IdentificationUpdateMode;
        }

        protected override string GetTitle()
        {
            switch (DocumentType)
            {
                case IdentificationDocumentType.EmiratesId:
                    return LocalizationHelpers.GetString("KYC_UpdateEmiratesId");
                case IdentificationDocumentType.Passport:
                    return LocalizationHelpers.GetString("KYC_AddPassport");
                default:
                    // Any other document type gives a null title, while GetStepWizardTitle returns
                    // an empty string for the same case.
                    return null;
            }
        }

        /// <summary>
        /// The destinationKey argument is not used. This override reads the update mode straight
        /// from the navigation parameters rather than from the field cached in StartAsync.
        /// </summary>
        protected override async Task NavigateNextAsync(string destinationKey, CancellationToken cancellationToken)
        {
            if (DocumentType == IdentificationDocumentType.EmiratesId)
            {
                EventTracker?.Log("kyc_front_eid_info_next");
                // Outside Update mode, an Emirates ID goes straight to the camera. In
                // Update mode, and for passports, the user is offered camera or gallery.
                if (NavigationServiceParameters.KYC.IdentificationUpdateMode != IdentificationUpdateMode.Update)
                {
                    await NavigateToAsync("CameraFront");
                    return;
                }
            }

            await ShowOptionsPopupAsync();
        }

        protected override string GetStepWizardTitle()
        {
            switch (DocumentType)
            {
                case IdentificationDocumentType.EmiratesId:
                    return LocalizationHelpers.GetString("KYC_Front_EmiratesId");
                case IdentificationDocumentType.Passport:
                    return LocalizationHelpers.GetString("KYC_Front_Passport");
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// The order of checks matters. An Update-mode logout comes first, then a passport step
        /// falls back to Emirates ID on the same screen, and only then does the flow leave.
        /// Example: a passport in New mode goes back to the Emirates ID step without any
        /// navigation.
        /// </summary>
        protected override async Task ExecuteGoBackCommandAsync()
        {
            // In Update mode, back logs the user out when a cached profile exists, and
            // does not navigate.
            if (NavigationServiceParameters.KYC.IdentificationUpdateMode == IdentificationUpdateMode.Update)
            {
                // Runs through TaskManager, which supplies the cancellation token. Without a
                // cached profile, Update mode falls through to the checks below.
                var userProfile = await TaskManager.ExecuteWithCancellationToken(_usersService.GetUserProfileFromCacheAsync);
                if (userProfile != null)
                {
                    await _loginService.LogoutAsync(LogoutReasons.NotSpecified); //Log the user out when in Update EmiratesId flow.
                    return;
                }
            }
            if (DocumentType == IdentificationDocumentType.Passport)
            {
                DocumentType = IdentificationDocumentType.EmiratesId;
                return;
            }

            string cancelDestinationKey = NavigationServiceParameters.KYC.CancelDestinationKey;
            // Clearing the key before navigating means a stored cancel destination is used only
            // once.
            NavigationServiceParameters.KYC.CancelDestinationKey = null;

            if (string.IsNullOrWhiteSpace(cancelDestinationKey))
            {
                await base.ExecuteGoBackCommandAsync();
            }
            else
            {
                await NavigateToAsync(cancelDestinationKey);
            }
        }

        #region popupmenu
        private async Task ShowOptionsPopupAsync()
        {
            List<PopupMenuOption> options = new List<PopupMenuOption>
            {
                new PopupMenuOption
                {
                    // These ActionId values are matched in OnPopupMenuOptionSelectedAsync:
                    // TakePhotoFront opens the camera, SelectPictureFromGallery opens the gallery,
                    // and Cancel is ignored.
                    ActionId = (int)PopupMenuActionId.TakePhotoFront,
                    ActionTitle = LocalizationHelpers.GetString("CTA_TakePhoto")
                },
                new PopupMenuOption
                {
                    ActionId = (int)PopupMenuActionId.SelectPictureFromGallery,
                    ActionTitle = LocalizationHelpers.GetString("CTA_SelectPictureFromGallery")
                },
                new PopupMenuOption
                {
                    ActionId = (int)PopupMenuActionId.Cancel,
                    ActionTitle = LocalizationHelpers.GetString("CTA_Cancel"),
                    IsActionCancel = true
                }
            };
            // Passing this as the delegate routes the user's choice back to
            // OnPopupMenuOptionSelectedAsync.
            await _dialogService.ShowPopupMenuAsync(options, this);
        }
        #endregion

        private async Task ExecuteHelpCommandAsync()
        {
            // Ignored while a validation is running, because ValidateIdentityImageAsync holds the
            // busy counter.
            if (IsBusy) return;

            // The checks go in this order: the experiment flag, then the two special wizard flows,
            // and only then the document-type logic. In any of the first three cases the Emirates
            // ID step never switches to passport.
            if (NavigationServiceParameters.MoneyTransfer.IsProgressBarExperiment)
            {
                await NavigateToAsync("Dashboard");
                return;
            }
            
            if (NavigationServiceParameters.WizardFlow == "IloeUpdateEmiratesId" )
            {
                await NavigationService?.NavigateBackAsync();
                return;
            }
            else if(NavigationServiceParameters.WizardFlow == "UpdateEmiratesIdDuringMTWithRmtStatusMissing")
            {
                await NavigateToAsync("Dashboard");
                return;
            }

            if (DocumentType == IdentificationDocumentType.EmiratesId)
            {
                EventTracker?.Log("kyc_front_eid_info_noeid");
                // When the passport route is allowed, the same screen turns into a passport step
                // instead of opening IdRequirements.
                var canUsePassport = await TaskManager.ExecuteWithCancellationToken(CanUsePassportForIdentificationAsync);
                if (canUsePassport)
                {
                    DocumentType = IdentificationDocumentType.Passport;
                    return;
                }
            }

            await NavigateToAsync("IdRequirements");
        }
        private Task ExecuteValidateIdentityImageCommandAsync(string imageBase64)
            => TaskManager.ExecuteWithCancellationToken(ct => ValidateIdentityImageAsync(imageBase64, ct));
        private async Task ValidateIdentityImageAsync(string imageBase64, CancellationToken cancellationToken)
        {
            try
            {
                // The increment sits inside the try so that the finally block always balances it,
                // including on early returns and exceptions.
                IncrementBusyCounter();
                // An empty image gets the passport-unreadable message whatever the document type,
                // and it counts toward the error limit.
                if (string.IsNullOrWhiteSpace(imageBase64))
                {
                    await EventTracker?.ErrorAsync("KYC_PassportUnreadable");
                    await ShowErrorAsync(LocalizationHelpers.GetError("KYC_PassportUnreadable", true), cancellationToken);
                    return;
                }

                // The phone number and OTP code are sent only by the Update-mode service calls
                // below.
                string phoneNumber = NavigationService.GetParameter("PhoneNumber");
                string otpCode = NavigationService.GetParameter("OtpCode");

                ImageQualityRequest imageQualityRequest = new ImageQualityRequest
                {
                    ImageBase64 = imageBase64
                };

                if (DocumentType == IdentificationDocumentType.EmiratesId)
                {
                    // The UTC tick suffix makes each attempt's document name distinct. Document
                    // types other than these two leave DocumentName and DocumentType unset.
                    imageQualityRequest.DocumentName = $"emirates_id_front_scan_{DateTime.UtcNow.Ticks}";
                    imageQualityRequest.DocumentType = "emirates_id_front_scan";
                }
                else if (DocumentType == IdentificationDocumentType.Passport)
                {
                    imageQualityRequest.DocumentName = $"Passport_{DateTime.UtcNow.Ticks}";
                    imageQualityRequest.DocumentType = "Passport";
                }
                // Scan Target Document and perform KYC
                ImageQualityResponse imageQualityResponse = null;

                // Only Update, New and Renewal call a service. Any other mode
                // leaves the response null, which is reported below as unreadable.
                switch (_emiratesIdUpdateMode)
                {
                    case IdentificationUpdateMode.Update:
                        // The Update path goes through the sign-up service and carries
                        // the OTP code and phone number from the navigation parameters. The other
                        // modes use the identification service with the token alone.
                        imageQualityResponse = await _signupService.CheckImageQualityAsync(imageQualityRequest, otpCode, phoneNumber, cancellationToken);
                        break;
                    case IdentificationUpdateMode.New:
                    case IdentificationUpdateMode.Renewal:
                        imageQualityResponse = await _identificationService.CheckImageQualityAsync(imageQualityRequest, cancellationToken);
                        break;
                    default:
                        break;
                }

                // This also covers update modes that no switch case handles.
                if (imageQualityResponse == null)
                {
                    await EventTracker?.ErrorAsync("KYC_PassportUnreadable");
                    await ShowErrorAsync(LocalizationHelpers.GetError("KYC_PassportUnreadable", true), cancellationToken);
                    return;
                }

                if (!imageQualityResponse.IsGoodQuality)
                {
                    await EventTracker?.ErrorAsync("ImageNotClear");
                    await ShowErrorAsync(LocalizationHelpers.GetError("ImageNotClear", true), cancellationToken);
                    return;
                }

                // The file name returned by the quality check is what the extraction calls use to
                // find the uploaded image.
                var frontScanFileName = imageQualityResponse.FileName;
                ScanEmiratesIdResponse scanEmiratesIdResponse = null;

                switch (_emiratesIdUpdateMode)
                {
                    case IdentificationUpdateMode.Update:

                        // In Update mode, only a passport is extracted here. An Emirates
                        // ID front goes to the confirmation screen with the scan file name and raw
                        // image, and the extraction happens later.
                        if (DocumentType == IdentificationDocumentType.Passport)
                            scanEmiratesIdResponse = await _signupService.ExtractDataAsync(frontScanFileName, null, otpCode, phoneNumber, IdentificationDocumentType.Passport, cancellationToken);
                        else
                        {
                            NavigationService.AddParameter("FrontScanFileName", frontScanFileName);
                            NavigationService.AddParameter("ImageString", imageBase64);
                            await base.NavigateNextAsync("CameraFrontConfirmation", cancellationToken);
                            return;
                        }
                        break;

                    case IdentificationUpdateMode.New:
                    case IdentificationUpdateMode.Renewal:
                        // The New and Renewal modes always extract as Passport, whatever
                        // DocumentType currently holds.
                        scanEmiratesIdResponse = await _identificationService.ExtractDataAsync(frontScanFileName, null, IdentificationDocumentType.Passport, cancellationToken);
                        break;

                    default:
                        break;
                }
                // SCAN EMIRATES ID
                // DISPLAY ERROR MESSAGE UNLESS SCAN IS SUCCESSFUL
                if (scanEmiratesIdResponse?.RedirectToPassportFlow == true)
                {
                    await _dialogService.ShowAsync(LocalizationHelpers.GetError("Expired_EID_Validation_Message", true), LocalizationHelpers.GetError("Expired_EID_Passport_Upload_Message", true), LocalizationHelpers.GetString("Upload_Passport"), cancellationToken);
                    NavigationServiceParameters.KYC.IdentificationDocumentType = IdentificationDocumentType.Passport;
                    await NavigateToAsync("IdPhotoFront");
                    return;
                }
                if (scanEmiratesIdResponse?.IsExpired == true)
                {
                    await EventTracker?.ErrorAsync("EidUpload_Expired_Error");
                    await ShowErrorAsync(LocalizationHelpers.GetError("EidUpload_Expired_Error", true), cancellationToken);
                    return;
                }

                // A null extraction response, such as from an unhandled mode, also lands here and
                // is reported as unreadable.
                if (scanEmiratesIdResponse?.IsValid != true)
                {
                    await EventTracker?.ErrorAsync("KYC_PassportUnreadable");
                    await ShowErrorAsync(LocalizationHelpers.GetError("KYC_PassportUnreadable", true), cancellationToken);
                    return;
                }

                // EXTRACT USER INFORMATION TO BE DISPLAYED TO THE USER
                // IF ELIGIBLE CONTINUE TO THE CUSTOMER CONFIRMATION PAGE
                // ELSE DISPLAY ERROR MESSAGE
                var eligibility = scanEmiratesIdResponse.Eligibility;
                if (eligibility.EqualsCI("Mismatch"))
                {
                    await EventTracker?.ErrorAsync("KYC_PassportMismatch");
                    await ShowErrorAsync(LocalizationHelpers.GetError("KYC_PassportMismatch", true), cancellationToken);
                }
                else if (eligibility.EqualsCI("AssociatedWithAnotherUser"))
                {
                    // Resets the counter, so this outcome never leads to the max-out exit.
                    _errorCount = 0;
                    var userProfile = await _usersService.GetUserProfileFromCacheAsync(cancellationToken);
                    // Users with no cached profile, or with the ExchangeHouseUser role, get a
                    // two-button dialog. A DialogResponse.Ok result dials the support phone
                    // number. Other users see a single-button dialog and then move to the
                    // ContactUs screen.
                    if (userProfile == null || userProfile.Role.EqualsCI("ExchangeHouseUser"))
                    {
                        if (await _dialogService.ShowAsync(null,
                                LocalizationHelpers.GetError("KYC_PassportAssociatedWithAnotherUser",
                                    true),
                                LocalizationHelpers.GetString("CTA_Ok"),
                                LocalizationHelpers.GetString("CTA_ContactUs"), false, cancellationToken) ==
                            DialogResponse.Ok)
                        {
                            await _platformService.DialPhoneNumberAsync("+971 6000 00000");
                            return;
                        }
                    }
                    else
                    {
                        await _dialogService.ShowAsync(
                                LocalizationHelpers.GetError("KYC_PassportAssociatedWithAnotherUser",
                                    true),
                                LocalizationHelpers.GetString("CTA_ContactUs"), cancellationToken);
                        await NavigateToAsync("ContactUs");
                    }
                }
                else if (eligibility.EqualsCI("Eligible"))
                {
                    // Hands the scan file name and the whole extraction response to the
                    // CheckUserData screen as navigation parameters.
                    NavigationService.AddParameter("FrontScanFileName", frontScanFileName);
                    NavigationService.AddParameter("IdentificationData", scanEmiratesIdResponse);
                    await NavigateToAsync("CheckUserData");
                }
                else
                {
                    await EventTracker?.ErrorAsync("Unknown eligibility: " + eligibility);
                    await ShowErrorAsync("Unknown eligibility: " + eligibility, cancellationToken);
                }
            }
            catch (Exception ex)
            {
                // Every exception is logged and shown through the Exception overload, which maps
                // known extraction failures and counts toward the error limit.
                await EventTracker?.ErrorAsync(ex);
                await ShowErrorAsync(ex, cancellationToken);
            }
            finally
            {
                // Clears the picked image on every outcome, so a stale gallery image is not
                // reused.
                ImageBase64 = null;
                DecrementBusyCounter();
            }
        }

        /// <summary>
        /// The count is checked before it is raised. Calls one to three show their own message and
        /// raise the count 0→1→2→3, and the fourth call shows the max-out dialog and leaves
        /// instead. The count is not reset on that exit.
        /// </summary>
        private async Task ShowErrorAsync(string message, CancellationToken cancellationToken)
        {
            if (_errorCount >= 3)
            {
                await _dialogService.ShowAsync(LocalizationHelpers.GetError("EmiratesIdErrorCountMaxOut", true), LocalizationHelpers.GetString("CTA_OkGotIt"), cancellationToken);
                var destinationKey = string.Empty;  
                // Update mode sends the user to Email in verification mode. New and Renewal use
                // the KYC finish destination once, or Profile when it is blank. Any other mode
                // keeps the empty destination key.
                switch (_emiratesIdUpdateMode)
                {
                    case IdentificationUpdateMode.Update:
                        destinationKey = "Email";
                        NavigationServiceParameters.EmailUpdateMode = EmailUpdateMode.Verification;
                        break;
                    case IdentificationUpdateMode.New:
                    case IdentificationUpdateMode.Renewal:
                        var finishDestinationKey = NavigationServiceParameters.KYC.FinishDestinationKey;
                        NavigationServiceParameters.KYC.FinishDestinationKey = null;
                        destinationKey = string.IsNullOrWhiteSpace(finishDestinationKey) ? "Profile" : finishDestinationKey;
                        break;
                }
                await NavigateToAsync(destinationKey);
                return;
            }

            _errorCount++;
            await _dialogService.ShowAsync(message, LocalizationHelpers.GetString("CTA_TryAgain"), cancellationToken);
        }

        /// <summary>
        /// Two extraction failure messages, matched ignoring case, become localized unreadable
        /// messages for the document type held in the shared KYC parameters, with the original kept
        /// as the inner exception. Every other exception shows its own message.
        /// </summary>
        private Task ShowErrorAsync(Exception ex, CancellationToken cancellationToken)
        {
            if (ex.Message.EqualsCI("Could not extract data")
                || ex.Message.EqualsCI("Unable to extract emirates Id details"))
            {
                if (NavigationServiceParameters.KYC.IdentificationDocumentType == IdentificationDocumentType.Passport)
                {
                    ex = new Exception(LocalizationHelpers.GetError("KYC_PassportUnreadable", true), ex);
                }
                else
                {
                    ex = new Exception(LocalizationHelpers.GetError("EmiratesIdUnreadable", true), ex);
                }
            }
            return ShowErrorAsync(ex.Message, cancellationToken);
        }

        #region popupmenu
        async Task IPopupMenuDelegate.OnPopupMenuOptionSelectedAsync(int actionid)
        {
            // Cancel and any other action id do nothing.
            if (actionid == (int)PopupMenuActionId.SelectPictureFromGallery)
            {
                ImageBase64 = await _dialogService.SelectPictureFromGalleryAsync();
                EventTracker?.Log("kyc_front_eid_upload");
                //IOS will not return a response when uploaded
                if (Globals.DevicePlatform == DevicePlatform.iOS)
                {
                    await ExecuteValidateIdentityImageCommandAsync(ImageBase64);
                }
            }
            else if (actionid == (int)PopupMenuActionId.TakePhotoFront)
            {
                EventTracker?.Log("kyc_passport_camera");
                // Opens the camera for either document type, even though the logged event names
                // passports.
                await NavigateToAsync("CameraFront");
            }
        }
        #endregion
    }
}
