/*
 * Finishes the identity-document step of a wizard once the user has taken a selfie. StartAsync
 * shows the captured selfie and enables Continue, and NavigateNextAsync submits the scans. Scan
 * file names, the OTP code, the phone number and the scanned ID data are read from navigation
 * parameters set by earlier steps. Submission runs in order: an optional face match, saving the
 * scan files, then updating the ID record with the scanned fields and match results. The
 * identification update mode picks the service for each call, and the wizard flow name picks the
 * screen shown afterwards.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using BelteZo.Base.Services.Helpers;
using BelteZo.Base.Utilities;
using BelteZo.Base.ViewServices;
using BelteZo.Base.ViewServices.Navigation;
using BelteZo.Core.Helpers;
using BelteZo.Core.Modules.Base;
using BelteZo.Core.Services.Identification;
using BelteZo.Core.Services.SignUp;
using BelteZo.Core.Services.Users;
using BelteZo.Localization;
using BelteZo.Models;
using BelteZo.Models.Consts;
using BelteZo.Models.EmiratesId;
using BelteZo.Models.KYC;
using Xamarin.Essentials;

namespace BelteZo.Core.Modules.SignUp
{
    /// <summary>
    /// A wizard step registered for navigation under the key "SelfieConfirmation".
    /// </summary>
    public class SelfieConfirmationViewModel : WizardStepViewModelBase
    {
        /// <summary>
        /// Used only in Update mode, where each call also passes the OTP code and phone number.
        /// </summary>
        private readonly ISignUpService _signupService;
        private readonly IDialogService _dialogService;

        private readonly IUsersService _usersService;
        /// <summary>
        /// Does the face match and file saving in Renewal and New modes; in those modes
        /// _usersService does the record update.
        /// </summary>
        private readonly IIdentificationService _identificationService;

        #region Properties
        public override string NavigationKey => "SelfieConfirmation";

        private string _selfie;
        public string Selfie
        {
            get => _selfie;
            private set => Set(ref _selfie, value);
        }
        #endregion

        public SelfieConfirmationViewModel(
            IDialogService dialogService,
            ISignUpService signupService,
            ITaskManagerFactory taskManagerFactory,
            INavigationService navigationService,
            IUsersService usersService,
            IIdentificationService identificationService)
            : base(taskManagerFactory, navigationService)
        {
            _dialogService = dialogService;
            _signupService = signupService;

            _usersService = usersService;
            _identificationService = identificationService;
        }

        protected override async Task StartAsync(CancellationToken cancellationToken)
        {
            await base.StartAsync(cancellationToken);
            // The selfie comes from the camera step under the "CameraSelfie" key, and the private
            // setter keeps other classes from replacing it.
            Selfie = NavigationService.GetParameter("CameraSelfie");

            CanContinue = true;

            // Only the sign-up flow sets progress here; other flows keep whatever value the base
            // class leaves.
            if (NavigationServiceParameters.WizardFlow == "SignUp")
                StepsProgress = 95;
        }

        protected override string GetTitle()
        {
            switch (NavigationServiceParameters.KYC.IdentificationDocumentType)
            {
                case IdentificationDocumentType.EmiratesId:
                    return LocalizationHelpers.GetString("KYC_UpdateEmiratesId");
                case IdentificationDocumentType.Passport:
                    return LocalizationHelpers.GetString("KYC_AddPassport");
                // Document types other than Emirates ID and passport get a null title.
                default:
                    return null;
            }
        }

        protected override string GetStepWizardTitle()
        {
            return LocalizationHelpers.GetString("CreateAccount_SelfieConfirmation");
        }

        protected override async Task NavigateNextAsync(string destinationKey, CancellationToken cancellationToken)
        {
            // Clears the flag from any earlier attempt, so a later step cannot read a stale value
            // if this run stops before the flag is added again at the end.
            NavigationService.DeleteParameter("IsIdealFaceMatchPercentage");

            try
            {
                // The counter is raised inside the try, so the finally block lowers it on every
                // exit, including the early returns.
                IncrementBusyCounter();
                var wizardFlow = NavigationServiceParameters.WizardFlow;
                var documentType = NavigationServiceParameters.KYC.IdentificationDocumentType;

                EventTracker?.Log("kyc_face_check_continue");

                var userProfile = await _usersService.GetUserProfileFromCacheAsync(cancellationToken);

                // These defaults are sent when the face match is skipped, so the update request
                // then carries 0 percent, false and an empty reference.
                string faceMatchServiceReference = string.Empty;
                decimal faceMatchPercentage = 0;
                bool isIdealFaceMatchPercentage = false;

                var idUpdateMode = NavigationServiceParameters.KYC.IdentificationUpdateMode;
                var otpCode = NavigationService.GetParameter("OtpCode");

                // The face match runs only when the scanned name match was flagged ideal and the
                // cached profile's EmiratesIdStatus matches "Missing"; otherwise the defaults
                // above stay.
                if (NavigationService.GetParameter<ScanEmiratesIdResponse>("IdentificationData")?.IsIdealNameMatchPercentage == true
                    & userProfile.EmiratesIdStatus.EqualsCI("Missing"))
                {
                    var frontScanFileName = NavigationService.GetParameter("FrontScanFileName");
                    var selfieFileName = NavigationService.GetParameter("SelfieFileName");

                    FaceMatchResponse faceMatchResponse = null;

                    // Update mode matches through the sign-up service with the OTP code and phone
                    // number, and Renewal and New use the identification service; any other mode
                    // leaves the response null.
                    switch (idUpdateMode)
                    {
                        case IdentificationUpdateMode.Update:
                            var phoneNumber = NavigationService.GetParameter("PhoneNumber");
                            faceMatchResponse = await _signupService.MatchFaceAsync(frontScanFileName, selfieFileName, otpCode, phoneNumber, cancellationToken);
                            break;
                        case IdentificationUpdateMode.Renewal:
                        case IdentificationUpdateMode.New:
                            faceMatchResponse = await _identificationService.MatchFaceAsync(frontScanFileName, selfieFileName, cancellationToken);
                            break;
                        default:
                            break;
                    }

                    // A null response, including one left by an unhandled mode, shows the
                    // unreadable-ID error and stops before anything is saved.
                    if (faceMatchResponse == null)
                    {
                        await ErrorHandler.HandleErrorAsync("EmiratesIdUnreadable", cancellationToken, showDialog: true);
                        return;
                    }

                    faceMatchPercentage = faceMatchResponse.MatchPercentage;
                    isIdealFaceMatchPercentage = faceMatchResponse.IsIdealMatchPercentage;
                    faceMatchServiceReference = faceMatchResponse.ServiceReference;
                }

                // The scan files are saved under the same file names used for the face match, with
                // the document type sent as its enum name.
                var saveEmiratesIdRequest = new SaveEmiratesIdRequest
                {
                    FrontScanFileName = NavigationService.GetParameter("FrontScanFileName"),
                    BackScanFileName = NavigationService.GetParameter("BackScanFileName"),
                    SelfieFileName = NavigationService.GetParameter("SelfieFileName"),
                    DocumentType = documentType.ToString()
                };

                // Uses the same mode routing as the face match; any other mode saves nothing and
                // carries on.
                switch (idUpdateMode)
                {
                    case IdentificationUpdateMode.Update:
                        var phoneNumber = NavigationService.GetParameter("PhoneNumber");
                        await _signupService.SaveEmiratesIdAsync(saveEmiratesIdRequest, otpCode, phoneNumber, cancellationToken);
                        break;
                    case IdentificationUpdateMode.Renewal:
                    case IdentificationUpdateMode.New:
                        await _identificationService.SaveEmiratesIdAsync(saveEmiratesIdRequest, cancellationToken);
                        break;
                    default:
                        break;
                }

                var identificationData = NavigationService.GetParameter<ScanEmiratesIdResponse>("IdentificationData");
                // Without scanned ID data the record cannot be filled, so the user is asked to try
                // again; nothing done above is undone.
                if (identificationData == null)
                {
                    await _dialogService.ShowAsync(LocalizationHelpers.GetError("EmiratesIdUnreadable", true), LocalizationHelpers.GetString("CTA_TryAgain"), cancellationToken);
                    return;
                }

                // Combines the scanned fields with the face-match results; for example, a skipped
                // match sends FaceMatchPercentage 0 and IsIdealFaceMatchPercentage false alongside
                // the scan's own name-match values.
                var updateEmiratesIdRequest = new UpdateEmiratesIdRequest
                {
                    DocumentNumber = identificationData.DocumentNumber,
                    IdentificationType = documentType.ToString(),
                    BackScanFileName = NavigationService.GetParameter("BackScanFileName"),
                    FrontScanFileName = NavigationService.GetParameter("FrontScanFileName"),
                    SelfieFileName = NavigationService.GetParameter("SelfieFileName"),
                    CardNumber = identificationData.CardNumber,
                    DateOfBirth = identificationData.DateOfBirth,
                    ExpiryDate = identificationData.ExpiryDate,
                    FaceMatchPercentage = faceMatchPercentage,
                    FirstName = identificationData.FirstName,
                    FullName = identificationData.FullName,
                    Gender = identificationData.Gender,
                    IsIdealFaceMatchPercentage = isIdealFaceMatchPercentage,
                    IsIdealNameMatchPercentage = identificationData.IsIdealNameMatchPercentage,
                    LastName = identificationData.LastName,
                    NameMatchPercentage = identificationData.NameMatchPercentage,
                    Nationality = identificationData.Nationality,
                    NationalityCode = identificationData.NationalityCode,
                    FaceMatchServiceReference = faceMatchServiceReference
                };

                // Update mode goes through the sign-up service, while Renewal and New go through
                // the users service.
                switch (idUpdateMode)
                {
                    case IdentificationUpdateMode.Update:
                        var phoneNumber = NavigationService.GetParameter("PhoneNumber");
                        await _signupService.UpdateEmiratesIdAsync(updateEmiratesIdRequest, otpCode, phoneNumber, documentType, cancellationToken);
                        break;
                    case IdentificationUpdateMode.Renewal:
                    case IdentificationUpdateMode.New:
                        await _usersService.UpdateEmiratesIdAsync(updateEmiratesIdRequest, documentType, cancellationToken);
                        break;
                    default:
                        break;
                }

                // The flag is published for later steps only after the update calls have finished
                // without throwing.
                NavigationService.AddParameter("IsIdealFaceMatchPercentage", isIdealFaceMatchPercentage);

                // The wizard flow decides the next screen; the PIN-reveal flow uses the cached
                // profile's phone number to reload the profile.
                if (NavigationServiceParameters.WizardFlow == "PinRevealUpdateEmiratesId")
                {
                    await DoOnPinRevealIdUpdateAsync(userProfile?.PhoneNumber, cancellationToken);
                }
                else if (NavigationServiceParameters.WizardFlow == "UpdateEmiratesIdDuringMTWithRmtStatusMissing")
                {
                    // Only a money-transfer profile that is still missing leads to the info
                    // screen; otherwise this branch navigates nowhere and the method ends.
                    if (userProfile.RmtProfileStatus == "Missing")
                    {
                        await NavigateToAsync("MoneyTransferInfo", NavigationLink.Simple);
                        return;
                    }
                }
                else if (NavigationServiceParameters.WizardFlow == "RMTProfileStatusMissing")
                {
                    // Opens the money-transfer main screen on its beneficiaries tab.
                    NavigationServiceParameters.MoneyTransfer.International_SelectedTopTab = MoneyTransferMainTabs.Beneficiaries;
                    await NavigateToAsync("MoneyTransferMain", NavigationLink.Simple);
                    return;
                }
                else
                {
                    await NavigateToAsync("Congratulations", NavigationLink.Simple);
                }                
            }
            catch (Exception ex)
            {
                // Any exception from the service calls or navigation is handed to the error
                // handler instead of propagating.
                await ErrorHandler.HandleErrorAsync(ex, cancellationToken);
            }
            finally
            {
                DecrementBusyCounter();
            }
        }


        /// <summary>
        /// Reloads the profile by phone number and caches it, so the validity check and later
        /// screens see the record as updated.
        /// </summary>
        private async Task DoOnPinRevealIdUpdateAsync(string phoneNumber, CancellationToken cancellationToken)
        {
            phoneNumber = PhoneNumberHelpers.FormatUaePhoneNumberForApiCall(phoneNumber);

            var userProfile = await _usersService.GetUserProfileByPhoneNumberAsync(phoneNumber, cancellationToken);
            await _usersService.SaveUserProfileToCacheAsync(userProfile, cancellationToken);
            // A valid identification leads to the PIN-reveal requirements screen; otherwise the
            // PIN-reveal congratulations screen is shown.
            if (IdentificationHelpers.IsIdentificationValid(userProfile))
            {
                await NavigateToAsync("PinRevealRequirements", NavigationLink.Simple);
            }
            else
            {
                await NavigateToAsync("PinRevealCongratulations", NavigationLink.Simple);
            }
        }
    }
}
