/*
 * A wizard step that introduces the selfie capture. Its title depends on which identity document
 * type is kept in the KYC parameters, and it moves the progress bar to 88 only in the sign-up
 * flow. Continue is enabled from construction, and going next logs an event and always opens the
 * "CameraSelfie" screen, whatever destination the caller passes.
 */
using BelteZo.Base.Utilities;
using BelteZo.Base.ViewServices.Navigation;
using BelteZo.Core.Modules.Base;
using BelteZo.Localization;
using BelteZo.Models;
using BelteZo.Models.KYC;
using System.Threading;
using System.Threading.Tasks;

namespace BelteZo.Core.Modules.SignUp
{
    public class SelfieViewModel : WizardStepViewModelBase
    {
        public override string NavigationKey => "Selfie";

        public SelfieViewModel(
            ITaskManagerFactory taskManagerFactory,
            INavigationService navigationService) : base(taskManagerFactory, navigationService)
        {
            CanContinue = true;
        }

        protected override string GetStepWizardTitle()
        {
            return LocalizationHelpers.GetString("CreateAccount_Selfie");
        }

        protected override string GetTitle()
        {
            // Only Emirates ID and passport have titles; any other document type gives a null
            // title.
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

        protected override async Task StartAsync(
            CancellationToken cancellationToken)
        {
            await base.StartAsync(cancellationToken);

            if (NavigationServiceParameters.WizardFlow == "SignUp")
            {
                // Other flows keep whatever progress value the base class set.
                StepsProgress = 88;
            }
        }

        protected override Task NavigateNextAsync(
            string destinationKey,
            CancellationToken cancellationToken)
        {
            EventTracker?.Log("kyc_take_selfie_info_next");

            // The destination passed in is ignored.
            return base.NavigateNextAsync("CameraSelfie", cancellationToken);
        }
    }
}
