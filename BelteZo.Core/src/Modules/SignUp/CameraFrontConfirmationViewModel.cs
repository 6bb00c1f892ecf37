/*
 * Shows the captured front-side picture of an identity document so the user can confirm it within
 * a wizard. On start it reads the image string passed under the "ImageString" navigation parameter
 * into EmiratesIdFrontPicture. That property's setter recomputes CanContinue, so continuing is
 * allowed only while a non-blank picture is held. Moving next logs an event and always goes to
 * "IdPhotoBack". Going back logs a retake event and then defers to the base behaviour. The title
 * depends on the document type stored in the shared NavigationServiceParameters.KYC.
 */
using System.Threading;
using System.Threading.Tasks;
using BelteZo.Base.Commands;
using BelteZo.Base.Utilities;
using BelteZo.Base.ViewServices.Navigation;
using BelteZo.Core.Modules.Base;
using BelteZo.Models;
using BelteZo.Models.Consts;
using BelteZo.Models.KYC;

namespace BelteZo.Core.Modules.SignUp
{
    public class CameraFrontConfirmationViewModel : WizardStepViewModelBase
    {
        private string _emiratesIdFrontPicture;

        public string EmiratesIdFrontPicture
        {
            get => _emiratesIdFrontPicture;
            // Every assignment re-runs SetCanContinue after storing the value, so CanContinue
            // cannot drift from the current picture.
            private set
            {
                Set(ref _emiratesIdFrontPicture, value);
                SetCanContinue();
            }
        }

        public override string NavigationKey => "CameraFrontConfirmation";

        public CameraFrontConfirmationViewModel(
            ITaskManagerFactory taskManagerFactory,
            INavigationService navigationService)
            : base(taskManagerFactory, navigationService)
        {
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

        protected override async Task StartAsync(CancellationToken cancellationToken)
        {
            await base.StartAsync(cancellationToken);

            // This assigns through the property, not the field, so SetCanContinue runs; a missing
            // or blank string leaves CanContinue false.
            EmiratesIdFrontPicture = NavigationService.GetParameter("ImageString");

            // Progress is only touched in the "SignUp" flow; other flows keep whatever
            // StepsProgress already holds.
            if (NavigationServiceParameters.WizardFlow == "SignUp")
            {
                StepsProgress = 80;
            }
        }

        protected override string GetStepWizardTitle()
        {
            return Localization.LocalizationHelpers.GetString("CreateAccount_EIDFrontConfirmation");
        }

        protected override Task NavigateNextAsync(string destinationKey, CancellationToken cancellationToken)
        {
            this.EventTracker?.Log("kyc_front_eid_clear");
            // The destinationKey argument is ignored; this step always continues to "IdPhotoBack".
            return base.NavigateNextAsync("IdPhotoBack", cancellationToken);
        }

        protected override Task ExecuteGoBackCommandAsync()
        {
            this.EventTracker?.Log("kyc_front_eid_take_photo_again");
            return base.ExecuteGoBackCommandAsync();
        }

        private void SetCanContinue()
        {
            // For example, "   " or null gives false, and any non-blank image string gives true.
            this.CanContinue = !string.IsNullOrWhiteSpace(EmiratesIdFrontPicture);
        }
    }
}
