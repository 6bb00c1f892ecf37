/*
 * Shows identification data scanned in an earlier step so the user can check it before continuing.
 * StartAsync reads a ScanEmiratesIdResponse from the "IdentificationData" navigation parameter and
 * sets progress to 80 in the SignUp flow. It allows continuing only when that data is present.
 * Moving next logs an event chosen by the document type in NavigationServiceParameters.KYC and
 * then always goes to "Selfie". The try-again command logs an event for passports only and then
 * goes back through the ordinary go-back path.
 */
using System.Threading;
using System.Threading.Tasks;
using BelteZo.Base.Commands;
using BelteZo.Base.Utilities;
using BelteZo.Base.ViewServices.Navigation;
using BelteZo.Core.Modules.Base;
using BelteZo.Localization;
using BelteZo.Models;
using BelteZo.Models.Consts;
using BelteZo.Models.KYC;

namespace BelteZo.Core.Modules.SignUp
{
    public class CheckUserDataViewModel : WizardStepViewModelBase
    {
        private ScanEmiratesIdResponse _emiratesIdData;

        public ScanEmiratesIdResponse EmiratesIdData
        {
            get => _emiratesIdData;
            private set => Set(ref _emiratesIdData, value);
        }

        public override string NavigationKey => "CheckUserData";

        /// <summary>
        /// Bound by the view as the retry action; it is created once in the constructor and never
        /// replaced.
        /// </summary>
        public IAsyncCommand TryAgainAsyncCommand { get; }

        public CheckUserDataViewModel(
            ITaskManagerFactory taskManagerFactory,
            INavigationService navigationService)
            : base(taskManagerFactory, navigationService)
        {
            this.TryAgainAsyncCommand = Command.Async(this.ExecuteTryAgainCommandAsync);
        }

        protected override string GetStepWizardTitle()
        {
            return Localization.LocalizationHelpers.GetString("CreateAccount_Check_Data");
        }

        protected override async Task StartAsync(CancellationToken cancellationToken)
        {
            await base.StartAsync(cancellationToken);

            if (NavigationServiceParameters.WizardFlow == "SignUp")
            {
                StepsProgress = 80;
            }

            // The same response type is read whatever the document type, so passport data also
            // arrives as a ScanEmiratesIdResponse.
            EmiratesIdData = NavigationService.GetParameter<ScanEmiratesIdResponse>("IdentificationData");

            // A missing "IdentificationData" parameter leaves the step blocked rather than letting
            // the user continue with no data.
            this.CanContinue = EmiratesIdData != null;
        }

        protected override string GetTitle()
        {
            // Any document type other than EmiratesId or Passport yields a null title.
            switch (NavigationServiceParameters.KYC.IdentificationDocumentType)
            {
                case IdentificationDocumentType.EmiratesId:
                    return Localization.LocalizationHelpers.GetString("KYC_UpdateEmiratesId");
                case IdentificationDocumentType.Passport:
                    return Localization.LocalizationHelpers.GetString("KYC_AddPassport");
                default:
                    return null;
            }
        }

        protected override async Task NavigateNextAsync(string destinationKey, CancellationToken cancellationToken)
        {
            // Other document types log nothing but still navigate on.
            switch (NavigationServiceParameters.KYC.IdentificationDocumentType)
            {
                case IdentificationDocumentType.EmiratesId:
                    this.EventTracker?.Log("kyc_check_eid_details_next");
                    break;
                case IdentificationDocumentType.Passport:
                    this.EventTracker?.Log("kyc_passport_clear");
                    break;
            }

            // The destinationKey argument is ignored; the next step is always "Selfie".
            await base.NavigateNextAsync("Selfie", cancellationToken);
        }

        private Task ExecuteTryAgainCommandAsync()
        {
            // Emirates ID retries are not logged here; only passports get the try-again event.
            if (NavigationServiceParameters.KYC.IdentificationDocumentType == IdentificationDocumentType.Passport)
            {
                this.EventTracker?.Log("kyc_passport_try_again");
            }

            // This reuses the go-back command, so any logging or handling overridden there also
            // applies to a retry.
            return ExecuteGoBackCommandAsync();
        }
    }
}
