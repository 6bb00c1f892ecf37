/*
 * Acts as a preparation step in the wizard for either sign-up or a PIN-reveal Emirates ID update,
 * and WizardFlow selects both the title and the next step. Before moving on it resets the KYC
 * document type. The SignUp flow then goes to card type selection, while every other flow presets
 * an Emirates ID capture that also allows a passport and starts at the front-photo step.
 */
using System.Threading;
using System.Threading.Tasks;
using BelteZo.Base.Utilities;
using BelteZo.Base.ViewServices.Navigation;
using BelteZo.Core.Modules.Base;
using BelteZo.Localization;
using BelteZo.Models;
using BelteZo.Models.KYC;

namespace BelteZo.Core.Modules.SignUp
{
    public class PrepareSignUpViewModel : WizardStepViewModelBase
    {
        public override string NavigationKey => "PrepareSignUp";

        public PrepareSignUpViewModel(ITaskManagerFactory taskManagerFactory,
                                      INavigationService navigationService) : base(taskManagerFactory, navigationService)
        {
            CanContinue = true;
        }

        protected override async Task StartAsync(CancellationToken cancellationToken)
        {
            await base.StartAsync(cancellationToken);

            // Set after the base start, so this value takes effect in place of anything the base
            // assigned.
            StepsProgress = 8;
        }

        protected override string GetStepWizardTitle()
        {
            // Every flow other than SignUp, including UpdateEmiratesId, gets the PIN-reveal update
            // title.
            if (NavigationServiceParameters.WizardFlow == "SignUp")
            {
                return LocalizationHelpers.GetString(nameof(Strings.CreateAccount_Prepare));
            }
            else
            {
                return LocalizationHelpers.GetString(nameof(Strings.PinRevealUpdateEmiratesId_Prepare));
            }
        }

        protected override Task NavigateNextAsync(string destinationKey, CancellationToken cancellationToken)
        {
            // The reset runs first on both paths. On the SignUp path the type stays Unknown, so an
            // earlier choice does not carry into SelectCardType.
            NavigationServiceParameters.KYC.IdentificationDocumentType = IdentificationDocumentType.Unknown;

            if (NavigationServiceParameters.WizardFlow == "SignUp")
            {
                EventTracker?.Log("v2_singup_iamready", null);
                return base.NavigateNextAsync("SelectCardType", cancellationToken);
            }
            else
            {
                // The other flows fix the type to Emirates ID up front, so the front-photo step
                // knows which document to capture.
                NavigationServiceParameters.KYC.IdentificationDocumentType = IdentificationDocumentType.EmiratesId;
                NavigationServiceParameters.KYC.AllowPassport = true;
                // Only the cancel key is cleared; any FinishDestinationKey set by the calling flow
                // is kept for the end of KYC.
                NavigationServiceParameters.KYC.CancelDestinationKey = null;

                return base.NavigateNextAsync("IdPhotoFront", cancellationToken);
            }
        }
    }
}
