/*
 * Base view model for the camera steps of an identity-check wizard, shared by the front-scan,
 * back-scan and selfie screens, which are told apart by the NavigationKey literals CameraFront,
 * CameraBack and CameraSelfie. On start it resets the error counter, reads the update mode from
 * the KYC navigation parameters and asks for camera permission. When the wizard tries to move on,
 * ShouldPerformNavigationAsync sends the captured Base64 image to a quality check. It uses the
 * sign-up or the identification service depending on the mode, stores the returned file name as a
 * navigation parameter and only then allows navigation. NavigateNextAsync then also stores the
 * image under the screen's key. Failures go through ShowErrorAsync, which logs an event built from
 * ErrorParams and leaves the flow once three retry dialogs have been shown. Going back deletes the
 * parameters this screen added.
 */
using BelteZo.Base.Commands;
using BelteZo.Base.Utilities;
using BelteZo.Base.ViewServices;
using BelteZo.Base.ViewServices.Navigation;
using BelteZo.Core.Modules.Base;
using BelteZo.Core.Services.Identification;
using BelteZo.Core.Services.SignUp;
using BelteZo.Localization;
using BelteZo.Models;
using BelteZo.Models.Consts;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Xamarin.Essentials;
using BelteZo.Base.Services.Essentials;
using System.Linq;
using BelteZo.Models.KYC;

namespace BelteZo.Core.Modules.Camera
{
    public abstract class CameraViewModelBase : WizardStepViewModelBase
    {
        private readonly IPermissionsService _permissionsService;

        #region Constants
        /// <summary>
        /// Copied from the KYC navigation parameters in StartAsync. It selects the quality-check
        /// service in ShouldPerformNavigationAsync and the exit target when errors max out or
        /// camera permission is refused.
        /// </summary>
        protected IdentificationUpdateMode EmiratesIdUpdateMode;
        /// <summary>
        /// Result of the latest quality check. It is reset to null before each check, so a call
        /// that throws or a mode with no service reads as poor quality.
        /// </summary>
        protected ImageQualityResponse ImageQualityResponse { get; private set; }
        protected readonly IDialogService DialogService;
        protected readonly ISignUpService SignupService;
        protected readonly IIdentificationService IdentificationService;
        /// <summary>
        /// Extra fields for the error event, set by the failing step just before ShowErrorAsync.
        /// LogError creates it when null and adds the phone model. It is replaced only where a
        /// failure assigns a new dictionary.
        /// </summary>
        protected Dictionary<string, string> ErrorParams;

        /// <summary>
        /// Number of retry dialogs shown since the last start or cleanup. ShowErrorAsync takes the
        /// exit branch once this has reached 3.
        /// </summary>
        protected int ErrorCount { get; set; }

        /// <summary>
        /// Fragments matched case-insensitively against exception messages. A match swaps the
        /// message for a localized unreadable-document text.
        /// </summary>
        private string[] _kycErrors = new[]
        {
            "Could not extract",
            "Unable to extract"
        };
        protected const string Core = nameof(Core);
        #endregion

        #region Fields

        private bool _hasError;
        #endregion

        #region Constructors

        protected CameraViewModelBase(
            ITaskManagerFactory taskManagerFactory,
            INavigationService navigationService,
            IPermissionsService permissionsService,
            ISignUpService signupService,
            IIdentificationService usersService,
            IDialogService dialogService)
            : base(taskManagerFactory, navigationService)
        {
            _permissionsService = permissionsService;
            SignupService = signupService;
            IdentificationService = usersService;
            DialogService = dialogService;
            CanContinue = true;
            HelpCommand = Command.Async(ExecuteHelpCommandAsync);
            PermissionNotGrantedAsyncCommand = Command.Async(DoOnPermissionNotGrantedAsync);
        }

        #endregion

        #region Properties

        public bool HasError
        {
            get { return _hasError; }
            protected set { Set(ref _hasError, value, true); }
        }

        public bool HasCameraPermission { get; private set; }

        private string _imageBase64;

        /// <summary>
        /// Captured image in Base64. An empty or whitespace value fails the check before any
        /// service call; after a successful check, NavigateNextAsync stores it under NavigationKey.
        /// </summary>
        public string ImageBase64
        {
            get => _imageBase64;
            set => Set(ref _imageBase64, value, false);
        }

        #endregion

        public IAsyncCommand HelpCommand { get; }
        public IAsyncCommand PermissionNotGrantedAsyncCommand { get; }

        public bool HasPermission(Permissions permission)
        {
            return _permissionsService.HasPermission(permission);
        }
        /// <summary>
        /// Clean VM state.
        /// </summary>
        public override void Cleanup()
        {
            // Resetting the counter gives a reused view model the full retry allowance again.
            ErrorCount = 0;
            base.Cleanup();
        }

        #region Others

        protected override async Task StartAsync(CancellationToken cancellationToken)
        {
            await base.StartAsync(cancellationToken);
            // The counter resets on every start, and the mode must be read here before any error
            // or permission path uses it.
            ErrorCount = 0;
            EmiratesIdUpdateMode = NavigationServiceParameters.KYC.IdentificationUpdateMode;
            RequestPermissionIfNeeded(Permissions.Camera);
            RaisePropertyChanged(nameof(Title));
        }
        /// <summary>
        /// Logs the event, sets HasError, then either shows the message with a try-again button and
        /// counts it, or leaves the flow. Example: the first three errors show the message and take
        /// ErrorCount from 0 to 3; the fourth sees 3, shows the max-out dialog instead, and does
        /// not increment.
        /// </summary>
        protected virtual async Task ShowErrorAsync(string message, CancellationToken cancellationToken)
        {
            LogError();
            HasError = true;
            if (ErrorCount >= 3)
            {
                await TaskManager.ExecuteWithCancellationToken(ct =>
                {
                    return DialogService.ShowAsync(
                        LocalizationHelpers.GetError("EmiratesIdErrorCountMaxOut", true),
                         LocalizationHelpers.GetString("CTA_OkGotIt"),
                         ct);
                });
                string target;

                // Exit target: Update mode goes to Email in verification mode. New and Renewal go
                // to the stored finish destination, or to Profile when none is set. Any other mode
                // goes to Email.
                switch (EmiratesIdUpdateMode)
                {
                    case IdentificationUpdateMode.Update:
                        NavigationServiceParameters.EmailUpdateMode = EmailUpdateMode.Verification;
                        target = "Email";
                        break;
                    case IdentificationUpdateMode.New:
                    case IdentificationUpdateMode.Renewal:
                        var finishDestination = NavigationServiceParameters.KYC.FinishDestinationKey;
                        // Cleared so the finish destination is used only once.
                        NavigationServiceParameters.KYC.FinishDestinationKey = null;
                        target = !string.IsNullOrWhiteSpace(finishDestination) ? finishDestination : "Profile";
                        break;
                    default:
                        target = "Email";
                        break;
                }
                await NavigateToAsync(target);
                return;
            }
            ErrorCount += 1;
            await DialogService.ShowAsync(message, LocalizationHelpers.GetString("CTA_TryAgain"), cancellationToken);
        }


        /// <summary>
        /// Reports the exception to the tracker first. Messages containing a text-extraction
        /// fragment become a localized unreadable message, chosen by document type, with the
        /// original exception kept as the inner exception. Other messages are shown unchanged.
        /// </summary>
        protected async Task ShowErrorAsync(Exception ex, CancellationToken cancellationToken)
        {
            await EventTracker?.ErrorAsync(ex);
            // Both fragments map to the same text, so the loop stops at the first match.
            foreach (var error in _kycErrors)
            {
                if (ex.Message.Contains(error, StringComparison.OrdinalIgnoreCase))
                {
                    if (NavigationServiceParameters.KYC.IdentificationDocumentType == IdentificationDocumentType.Passport)
                    {
                        ex = new Exception(LocalizationHelpers.GetError("KYC_PassportUnreadable", true), ex);
                    }
                    else
                    {
                        ex = new Exception(LocalizationHelpers.GetError("EmiratesIdUnreadable", true), ex);
                    }
                    break;
                }
            }

            await ShowErrorAsync(ex.Message, cancellationToken);
        }

        /// <summary>
        /// Returns true only after a good-quality check that also returned a file name. Every
        /// failure, including a thrown exception, shows an error through ShowErrorAsync and returns
        /// false. The busy counter is decremented in finally whatever the outcome.
        /// </summary>
        protected override async Task<bool> ShouldPerformNavigationAsync(CancellationToken cancellationToken)
        {
            try
            {
                LogCaptureEvent();
                IncrementBusyCounter();
                if (string.IsNullOrWhiteSpace(ImageBase64))
                {
                    await ShowErrorAsync(LocalizationHelpers.GetError("EmiratesIdUnreadable", true), cancellationToken);
                    return false;
                }

                var otpCode = NavigationService.GetParameter<string>("OtpCode");
                var imageQualityRequest = new ImageQualityRequest { ImageBase64 = ImageBase64 };
                // The document name is the document type plus the current UTC ticks. For
                // CameraFront the document type picks Emirates ID or passport naming. A key or
                // document type with no matching case leaves both fields unset.
                switch (NavigationKey)
                {
                    case "CameraFront":
                        if (NavigationServiceParameters.KYC.IdentificationDocumentType ==
                            IdentificationDocumentType.EmiratesId)
                        {
                            imageQualityRequest.DocumentName = $"emirates_id_front_scan_{DateTime.UtcNow.Ticks}";
                            imageQualityRequest.DocumentType = "emirates_id_front_scan";
                        }
                        else if (NavigationServiceParameters.KYC.IdentificationDocumentType ==
                            IdentificationDocumentType.Passport)
                        {
                            imageQualityRequest.DocumentName = $"Passport_{DateTime.UtcNow.Ticks}";
                            imageQualityRequest.DocumentType = "Passport";
                        }
                        break;
                    case "CameraBack":
                        imageQualityRequest.DocumentName = $"emirates_id_back_scan_{DateTime.UtcNow.Ticks}";
                        imageQualityRequest.DocumentType = "emirates_id_back_scan";
                        break;
                    case "CameraSelfie":
                        imageQualityRequest.DocumentName = $"selfie_{DateTime.UtcNow.Ticks}";
                        imageQualityRequest.DocumentType = "selfie";
                        break;
                }

                // Cleared first so a response from an earlier attempt cannot pass this check.
                ImageQualityResponse = null;
                // Update mode goes through the sign-up service with the OTP code and phone number;
                // the New and Renewal modes use the identification service. Any other mode leaves the
                // response null, which counts as poor quality.
                switch (EmiratesIdUpdateMode)
                {
                    case IdentificationUpdateMode.Update:
                        var phone = NavigationService.GetParameter<string>("PhoneNumber");
                        ImageQualityResponse = await SignupService.CheckImageQualityAsync(imageQualityRequest, otpCode, phone, cancellationToken);
                        break;
                    case IdentificationUpdateMode.New:
                    case IdentificationUpdateMode.Renewal:
                        ImageQualityResponse = await IdentificationService.CheckImageQualityAsync(imageQualityRequest, cancellationToken);
                        break;
                }

                // A null response and an IsGoodQuality that is not true both fail here.
                if (ImageQualityResponse?.IsGoodQuality != true)
                {
                    ErrorParams = new Dictionary<string, string>()
                    {
                        {"Error Type", LocalizationHelpers.GetError("ImageNotClear", true)}
                    };
                    await ShowErrorAsync(LocalizationHelpers.GetError("ImageNotClear", true), cancellationToken);
                    return false;
                }

                // A good-quality result still needs a file name, because that name is what gets
                // stored as a navigation parameter below.
                var imageResponse = ImageQualityResponse.FileName;
                if (string.IsNullOrWhiteSpace(imageResponse))
                {
                    ErrorParams = new Dictionary<string, string>()
                    {
                        {"Error Type", "empty file name response"}
                    };

                    await ShowErrorAsync(LocalizationHelpers.GetError("EmiratesIdUnreadable", true), cancellationToken);
                    return false;
                }

                // Each screen stores the returned name under its own parameter, and
                // ExecuteGoBackCommandAsync deletes these same parameter names.
                switch (NavigationKey)
                {
                    case "CameraFront":
                        NavigationService.AddParameter("FrontScanFileName", imageResponse);
                        break;
                    case "CameraBack":
                        NavigationService.AddParameter("BackScanFileName", imageResponse);
                        break;
                    case "CameraSelfie":
                        NavigationService.AddParameter("SelfieFileName", imageResponse);
                        break;
                }

                return true;
            }
            catch (Exception ex)
            {
                // Any exception from the parameter lookups or service calls records its message
                // for the error event and goes through the exception overload.
                ErrorParams = new Dictionary<string, string>()
                {
                    {"Error Type", ex.Message}
                };
                await ShowErrorAsync(ex, cancellationToken);
                return false;
            }
            finally
            {
                DecrementBusyCounter();
            }
        }

        protected override Task NavigateNextAsync(string destinationKey, CancellationToken cancellationToken)
        {
            // Stored under the screen's own key; going back from this screen deletes it.
            NavigationService.AddParameter(NavigationKey, ImageBase64);
            return base.NavigateNextAsync(destinationKey, cancellationToken);
        }

        protected override string GetStepWizardTitle() => null;

        #endregion

        private void LogCaptureEvent()
        {
            switch (NavigationKey)
            {
                case "CameraFront":
                    EventTracker?.Log("kyc_front_eid_capture");
                    break;
                case "CameraBack":
                    EventTracker?.Log("kyc_back_eid_capture");
                    break;
                case "CameraSelfie":
                    EventTracker?.Log("kyc_take_selfie_capture");
                    break;
            }
        }

        /// <summary>
        /// Adds the device model to ErrorParams and logs a per-screen error event. A NavigationKey
        /// outside the three camera keys logs nothing.
        /// </summary>
        private void LogError()
        {
            if (ErrorParams == null)
            {
                ErrorParams = new Dictionary<string, string>();
            }

            ErrorParams["Phone Model"] = DeviceInfo.Model;

            switch (NavigationKey)
            {
                case "CameraFront":
                    EventTracker?.Log("kyc_front_eid_error", ErrorParams);
                    break;
                case "CameraBack":
                    EventTracker?.Log("kyc_back_eid_error", ErrorParams);
                    break;
                case "CameraSelfie":
                    EventTracker?.Log("kyc_take_selfie_error", ErrorParams);
                    break;
            }
        }

        /// <summary>
        /// Removes the parameters this screen set before returning. Back from the front scan also
        /// drops IdentificationData for passports, and back from the back scan always drops it.
        /// </summary>
        protected override Task ExecuteGoBackCommandAsync()
        {
            NavigationService.DeleteParameter(NavigationKey);
            switch (NavigationKey)
            {
                case "CameraFront":
                    NavigationService.DeleteParameter("FrontScanFileName");
                    if (NavigationServiceParameters.KYC.IdentificationDocumentType ==
                            IdentificationDocumentType.Passport)
                    {
                        NavigationService.DeleteParameter("IdentificationData");
                    }
                    break;
                case "CameraBack":
                    NavigationService.DeleteParameter("BackScanFileName");
                    NavigationService.DeleteParameter("IdentificationData");
                    break;
                case "CameraSelfie":
                    NavigationService.DeleteParameter("SelfieFileName");
                    break;
            }
            return base.ExecuteGoBackCommandAsync();
        }

           
        private void RequestPermissionIfNeeded(Permissions permission)
        {
            _permissionsService.CheckPermissionAndRequestIfNeeded(permission);
        }

        /// <summary>
        /// The selfie screen gets its own help page; every other key gets the ID photo help.
        /// </summary>
        private async Task ExecuteHelpCommandAsync()
        {
            if (NavigationKey == "CameraSelfie")
            {
                await NavigateToAsync("SelfieHelp");
            }
            else
            {
                await NavigateToAsync("IdPhotoHelp");
            }
        }

        /// <summary>
        /// The camera-permission fallback uses the same targets as the max-out path, except that in
        /// New and Renewal modes it always goes to Profile and ignores FinishDestinationKey.
        /// </summary>
        private async Task DoOnPermissionNotGrantedAsync()
        {
            string target;
            if (EmiratesIdUpdateMode == IdentificationUpdateMode.Update)
            {
                target = "Email";
                NavigationServiceParameters.EmailUpdateMode = EmailUpdateMode.Verification;
            }
            else
            {
                target = "Profile";
            }
            // HasError is set before leaving the flow, as on the max-out error path.
            HasError = true;
            await NavigateToAsync(target);
        }
    }
}
