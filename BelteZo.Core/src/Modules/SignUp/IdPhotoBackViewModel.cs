/*
 * Runs the wizard step for the back side of an identity document: choosing how to supply the
 * image, checking it with the sign-up service and moving on or showing errors. NavigateNextAsync
 * either opens a capture menu or goes to the back camera. The menu choice returns through
 * OnPopupMenuOptionSelectedAsync, and a gallery image can enter ValidateIdentityImageAsync through
 * the TaskManager. Validation reads and writes the shared NavigationServiceParameters.KYC state
 * and NavigationService parameters, and reports failures through ShowErrorAsync, which counts them
 * in _errorCount.
 */
using BelteZo.Base.Commands;
using BelteZo.Base.Services.Helpers;
using BelteZo.Base.Utilities;
using BelteZo.Base.ViewModels;
using BelteZo.Base.ViewServices;
using BelteZo.Base.ViewServices.Navigation;
using BelteZo.Core.Modules.Base;
using BelteZo.Core.Services.Identification;
using BelteZo.Core.Services.SignUp;
using BelteZo.Localization;
using BelteZo.Models;
using BelteZo.Models.Consts;
using BelteZo.Models.KYC;
using BelteZo.Models.PopupMenu;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Xamarin.Essentials;
using BelteZo.Models.Navigation;

namespace BelteZo.Core.Modules.SignUp
{
    public class IdPhotoBackViewModel : WizardStepViewModelBase, IPopupMenuDelegate
    {
        #region - Services -

        /// <summary>
        /// Shows the popup menu, the gallery picker and every error or information dialog in this
        /// step.
        /// </summary>
        private IDialogService _dialogService;
        private ISignUpService _signupService;

        #endregion

        #region - Members -

        /// <summary>
        /// Only incremented, in ShowErrorAsync, so failures add up across attempts for the life of
        /// this view model.
        /// </summary>
        private int _errorCount = 0;

        #endregion

        #region - Properties -

        public override string NavigationKey => "IdPhotoBack";

        #endregion

        #region - Commands -

        /// <summary>
        /// Wraps ExecuteValidateIdentityImageCommandAsync so a base64 image string can start the
        /// same validation path that the iOS gallery branch calls directly.
        /// </summary>
        public IAsyncCommand<string> ValidateIdentityImageAsyncCommand { get; }

        #endregion

        #region - Observable Properties -

        /// <summary>
        /// Set from the gallery picker and cleared in the finally block of
        /// ValidateIdentityImageAsync after every validation attempt.
        /// </summary>
        public string ImageBase64 { get; private set; }

        #endregion

        #region - Constructors -

        public IdPhotoBackViewModel(
            ITaskManagerFactory taskManagerFactory,
            INavigationService navigationService,
            IDialogService dialogService,
            ISignUpService signupService,
            IIdentificationService identificationService) : base(taskManagerFactory, navigationService)
        {
            // Services
            _dialogService = dialogService;
            _signupService = signupService;

            // Continue is enabled from the start because the next action opens the capture choice
            // rather than needing an image first.
            CanContinue = true;

            // Commands
            ValidateIdentityImageAsyncCommand = Command<string>.Async(
                ExecuteValidateIdentityImageCommandAsync);
        }

        #endregion

        #region Overrides

        protected override async Task StartAsync(
            CancellationToken cancellationToken)
        {
            // The base start runs first, so the progress value set below is applied after it.
            await base.StartAsync(cancellationToken);

            // Progress is set to 80 only in the SignUp flow; in other flows the value is left as
            // it was.
            if (NavigationServiceParameters.WizardFlow == "SignUp")
                StepsProgress = 80;
        }

        protected override string GetTitle()
        {
            // The title follows the document type; any type other than Emirates ID or passport
            // gives null.
            switch (NavigationServiceParameters.KYC.IdentificationDocumentType)
            {
                case IdentificationDocumentType.EmiratesId:
                    return LocalizationHelpers.GetString("KYC_UpdateEmiratesId");
                case IdentificationDocumentType.Passport:
                    return LocalizationHelpers.GetString("KYC_AddPassport");
                default:
                    return null;
            }
        }

        protected override string GetStepWizardTitle() =>
            LocalizationHelpers.GetString("CreateAccount_ID_Photo_Back");

        protected override async Task NavigateNextAsync(
            string destinationKey,
            CancellationToken cancellationToken)
        {
            // Logged on every next press, before the document type is checked.
            EventTracker?.Log("kyc_back_eid_info_next");

            if (NavigationServiceParameters.KYC.IdentificationDocumentType == IdentificationDocumentType.EmiratesId)
            {
                EventTracker?.Log("kyc_front_eid_info_next");
                // Only an Emirates ID in update mode shows the menu; every other case goes
                // straight to the back camera.
                if (NavigationServiceParameters.KYC.IdentificationUpdateMode == IdentificationUpdateMode.Update)
                {
                    var popupMenu = new List<PopupMenuOption>
                    {
                        new PopupMenuOption
                        {
                            ActionId = (int) PopupMenuActionId.TakePhotoBack,
                            ActionTitle = LocalizationHelpers.GetString("CTA_TakePhoto")
                        },
                        new PopupMenuOption
                        {
                            ActionId = (int) PopupMenuActionId.SelectPictureFromGallery,
                            ActionTitle = LocalizationHelpers.GetString("CTA_SelectPictureFromGallery")
                        },
                        new PopupMenuOption
                        {
                            ActionId = (int) PopupMenuActionId.Cancel,
                            ActionTitle = LocalizationHelpers.GetString("CTA_Cancel"),
                            IsActionCancel = true
                        }
                    };
                    // This view model is passed as the delegate, so the chosen option comes back
                    // to OnPopupMenuOptionSelectedAsync.
                    await _dialogService.ShowPopupMenuAsync(popupMenu, this);
                }
                else
                    await base.NavigateNextAsync(NavigationKeys.CameraBack, cancellationToken);
            }
            else
                await base.NavigateNextAsync(NavigationKeys.CameraBack, cancellationToken);
        }

        /// <summary>
        /// The first three calls each add one to _errorCount and show the message with Try again,
        /// taking it from 0 to 3. The fourth call finds it at 3, shows the max-out dialog and
        /// navigates away without incrementing.
        /// </summary>
        private async Task ShowErrorAsync(
            string message,
            CancellationToken cancellationToken)
        {
            var emiratesIdUpdateMode = NavigationServiceParameters.KYC.IdentificationUpdateMode;

            if (_errorCount >= 3)
            {
                await _dialogService.ShowAsync(
                    LocalizationHelpers.GetError("EmiratesIdErrorCountMaxOut"),
                    LocalizationHelpers.GetString("CTA_OkGotIt"),
                    cancellationToken);

                // Only update mode sets a destination, which is the email step in verification
                // mode; otherwise the initial value is passed to NavigateToAsync unchanged.
                string destinationTab = String.Empty;

                if (emiratesIdUpdateMode == IdentificationUpdateMode.Update)
                {
                    destinationTab = NavigationKeys.Email;
                    NavigationServiceParameters.EmailUpdateMode = EmailUpdateMode.Verification;
                }

                await NavigateToAsync(destinationTab);
                return;
            }
            // The count rises only when the Try again dialog will be shown, not on the max-out
            // path.
            _errorCount++;

            await _dialogService.ShowAsync(
                message,
                LocalizationHelpers.GetString("CTA_TryAgain"),
                cancellationToken);
        }

        /// <summary>
        /// Each action is tested with its own if rather than else-if; Cancel matches none of them
        /// and does nothing.
        /// </summary>
        async Task IPopupMenuDelegate.OnPopupMenuOptionSelectedAsync(int actionid)
        {
            if (actionid == (int)PopupMenuActionId.SelectPictureFromGallery)
            {
                ImageBase64 = await _dialogService.SelectPictureFromGalleryAsync();

                EventTracker?.Log("kyc_back_eid_upload");

                // Only iOS validates the picked image right away; on other platforms it is only
                // stored in ImageBase64.
                if (Globals.DevicePlatform == DevicePlatform.iOS)
                    await ExecuteValidateIdentityImageCommandAsync(ImageBase64);
            }
            if (actionid == (int)PopupMenuActionId.TakePhotoFront)
            {
                EventTracker?.Log("kyc_back_eid_capture");
                await NavigateToAsync(NavigationKeys.CameraFront);
            }
            if (actionid == (int)PopupMenuActionId.TakePhotoBack)
            {
                EventTracker?.Log("kyc_back_eid_capture");
                await NavigateToAsync(NavigationKeys.CameraBack);
            }
        }

        #endregion

        #region - Tasks methods -

        private Task ExecuteValidateIdentityImageCommandAsync(string imageBase64)
        {
            // TaskManager supplies the cancellation token that the validation and its dialogs
            // receive.
            return TaskManager.ExecuteWithCancellationToken(ct =>
            {
                return ValidateIdentityImageAsync(imageBase64, ct);
            });
        }

        private Task ShowErrorAsync(
            Exception ex,
            CancellationToken cancellationToken)
        {
            // Two known extraction messages, compared case-insensitively, are replaced by a
            // localized unreadable message chosen by document type, with the original kept as the
            // inner exception; other messages are shown as they are.
            if (StringsHelpers.EqualsCI(ex.Message, "Could not extract data")
                || StringsHelpers.EqualsCI(ex.Message, "Unable to extract emirates Id details"))
            {
                if (NavigationServiceParameters.KYC.IdentificationDocumentType == IdentificationDocumentType.Passport)
                    ex = new Exception(LocalizationHelpers.GetError("KYC_PassportUnreadable"), ex);
                else
                    ex = new Exception(LocalizationHelpers.GetError("EmiratesIdUnreadable"), ex);
            }
            return ShowErrorAsync(ex.Message, cancellationToken);
        }

        private async Task ValidateIdentityImageAsync(
            string imageBase64,
            CancellationToken cancellationToken)
        {
            try
            {
                // The document type and update mode are read once here, before any awaits.
                var documentType = NavigationServiceParameters.KYC.IdentificationDocumentType;
                var emiratesIdUpdateMode = NavigationServiceParameters.KYC.IdentificationUpdateMode;
                // Incremented inside the try so the finally block decrements it on every early
                // return and exception.
                IncrementBusyCounter();

                // A null, empty or whitespace image is rejected before any service call and counts
                // toward the error limit.
                if (string.IsNullOrWhiteSpace(imageBase64))
                {
                    await EventTracker?.ErrorAsync("KYC_PassportUnreadable");
                    await ShowErrorAsync(
                        LocalizationHelpers.GetError("KYC_PassportUnreadable"),
                        cancellationToken);
                    return;
                }

                // The phone number and OTP code are passed to both service calls below.
                var phoneNumber = NavigationService.GetParameter("PhoneNumber");
                var otpCode = NavigationService.GetParameter("OtpCode");

                var imageQualityRequest = new ImageQualityRequest
                {
                    ImageBase64 = imageBase64
                };

                if (documentType == IdentificationDocumentType.EmiratesId)
                {
                    // The name joins the scan type and the current UTC ticks, so ticks of 5 give
                    // "emirates_id_back_scan_5"; other document types leave DocumentName and
                    // DocumentType unset.
                    imageQualityRequest.DocumentName = string.Format("{0}_{1}", "emirates_id_back_scan", DateTime.UtcNow.Ticks);
                    imageQualityRequest.DocumentType = "emirates_id_back_scan";
                }

                // Only update mode sends the image anywhere; in other modes the method ends after
                // the empty check and the finally block.
                if (emiratesIdUpdateMode == IdentificationUpdateMode.Update)
                {
                    var result = await _signupService.CheckImageQualityAsync(imageQualityRequest, otpCode, phoneNumber, cancellationToken);

                    // A null quality result is treated as an unreadable document.
                    if (result == null)
                    {
                        await EventTracker?.ErrorAsync("KYC_PassportUnreadable");
                        await ShowErrorAsync(
                            LocalizationHelpers.GetError("KYC_PassportUnreadable"),
                            cancellationToken);
                        return;
                    }

                    if (!result.IsGoodQuality)
                    {
                        await EventTracker?.ErrorAsync("ImageNotClear");
                        await ShowErrorAsync(
                            LocalizationHelpers.GetError("ImageNotClear"),
                            cancellationToken);
                        return;
                    }

                    // The quality check returns the stored back scan's file name, and the front
                    // scan's name is read from the navigation parameter keyed by
                    // FrontScanFileName.
                    var backScanFileName = result.FileName;
                    var frontScanFileName = NavigationService.GetParameter(NavigationServiceParameters.KYC.FrontScanFileName);
                    var scanEmiratesIdResponse = await _signupService.ExtractDataAsync(
                        frontScanFileName,
                        backScanFileName,
                        otpCode,
                        phoneNumber,
                        IdentificationDocumentType.EmiratesId,
                        cancellationToken);

                    // The checks run in a fixed order: passport redirect, then expiry, then
                    // validity. A null response fails only the last check and is shown as
                    // unreadable.
                    if (scanEmiratesIdResponse?.RedirectToPassportFlow == true)
                    {
                        await _dialogService.ShowAsync(
                            LocalizationHelpers.GetError("Expired_EID_Validation_Message"),
                            LocalizationHelpers.GetError("Expired_EID_Passport_Upload_Message"),
                            LocalizationHelpers.GetString("Upload_Passport"),
                            cancellationToken);
                        // The document type is switched to Passport before navigating, so the
                        // following steps run the passport flow; this path adds nothing to the
                        // error count.
                        NavigationServiceParameters.KYC.IdentificationDocumentType = IdentificationDocumentType.Passport;
                        await NavigateToAsync(NavigationKeys.IdPhotoFront);
                        return;
                    }
                    else if (scanEmiratesIdResponse?.IsExpired == true)
                    {
                        await EventTracker?.ErrorAsync("EidUpload_Expired_Error");
                        await ShowErrorAsync(
                            LocalizationHelpers.GetError("EidUpload_Expired_Error"),
                            cancellationToken);
                        return;
                    }
                    else if (scanEmiratesIdResponse?.IsValid != true)
                    {
                        await EventTracker?.ErrorAsync("KYC_PassportMismatch");
                        await ShowErrorAsync(
                            LocalizationHelpers.GetError("KYC_PassportUnreadable"),
                            cancellationToken);
                        return;
                    }

                    // Both values are stored as navigation parameters before moving on to
                    // CheckUserData.
                    NavigationService.AddParameter(NavigationServiceParameters.KYC.BackScanFileName, backScanFileName);
                    NavigationService.AddParameter(NavigationServiceParameters.KYC.IdentificationData, scanEmiratesIdResponse);
                    await base.NavigateNextAsync(NavigationKeys.CheckUserData, cancellationToken);
                }
            }
            catch (Exception ex)
            {
                // Any exception is logged and then shown through the exception overload, so it
                // also counts toward the error limit.
                await EventTracker?.ErrorAsync(ex);
                await ShowErrorAsync(ex, cancellationToken);
            }
            finally
            {
                // The image is cleared on success, on failure and on every early return.
                this.ImageBase64 = null;
                DecrementBusyCounter();
            }
        }

        #endregion
    }
}
