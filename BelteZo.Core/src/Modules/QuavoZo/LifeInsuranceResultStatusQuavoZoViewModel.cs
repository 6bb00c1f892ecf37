/*
 * Shows the result of adding a nominee, which StartAsync reads from
 * NavigationServiceParameters.QuavoZo. That value must be stored there before this screen starts.
 * WizardFlow decides the button title, whether the skip button shows, and where Continue leads.
 * With "LifeInsuranceAddNomineeQuavoZo" or "NomineePolicyDetailsQuavoZo", the screen shows
 * "CTA_OkGotIt", shows skip and continues to NomineePolicyDetailsQuavoZo. Any other flow shows
 * "Next", hides skip and continues to OnboardingQuavoZo.
 */
using System.Threading.Tasks;
using BelteZo.Base.Commands;
using BelteZo.Base.Utilities;
using BelteZo.Base.ViewModels;
using BelteZo.Base.ViewServices.Navigation;
using BelteZo.Localization;
using BelteZo.Models.QuavoZo;
using static BelteZo.Models.NavigationServiceParameters;
using BelteZo.Models;

namespace BelteZo.Core.Modules.QuavoZo
{
    public class LifeInsuranceResultStatusQuavoZoViewModel : ViewModelBase
    {
        private LifeInsuranceAddNomineeDataResponseQuavoZo _lifeInsuranceAddNomineeResponseQuavoZo;
        public LifeInsuranceAddNomineeDataResponseQuavoZo LifeInsuranceAddNomineeResponseQuavoZo
        {
	        get => _lifeInsuranceAddNomineeResponseQuavoZo;
            private set => Set(ref _lifeInsuranceAddNomineeResponseQuavoZo, value);
        }

		public LifeInsuranceResultStatusQuavoZoViewModel(ITaskManagerFactory taskManagerFactory,
		    INavigationService navigationService) : base(taskManagerFactory, navigationService)
		    {
				GoToOnboardingLifeInusranceShipAsyncCommand = Command.Async(ExecuteGoToOnboardingLifeInusranceShipAsyncCommand);
			}

		public override string NavigationKey { get; } = "LifeInsuranceResultStatusQuavoZo";

		public IAsyncCommand GoToOnboardingLifeInusranceShipAsyncCommand { get; }

        protected override Task StartAsync(System.Threading.CancellationToken cancellationToken)
        {
			EventTracker?.Log("Quavozo_lifeinsurance_result_page_open");
			// Read once at start, so changes made to shared state later are not reflected unless
			// the screen starts again.
			_lifeInsuranceAddNomineeResponseQuavoZo = NavigationServiceParameters.QuavoZo.LifeInsuranceAddNomineeDataResponseQuavoZo;
			if(_lifeInsuranceAddNomineeResponseQuavoZo != null){
				RaisePropertyChanged(nameof(LifeInsuranceAddNomineeResponseQuavoZo));
			}
			return Task.CompletedTask;
        }

		public string GetCtaButtonTitle()
		{
			// Uses the same two WizardFlow values as SetupSkipButton and
			// ExecuteContinueCommandAsync, so the title, the skip button and the destination stay
			// in step.
			if(NavigationServiceParameters.WizardFlow == "LifeInsuranceAddNomineeQuavoZo" || NavigationServiceParameters.WizardFlow == "NomineePolicyDetailsQuavoZo")
			{
				return string.Format(LocalizationHelpers.GetString("CTA_OkGotIt"));
			}
			return string.Format(LocalizationHelpers.GetString("Next"));
		}

		public bool SetupSkipButton()
		{
			if(NavigationServiceParameters.WizardFlow == "LifeInsuranceAddNomineeQuavoZo" || NavigationServiceParameters.WizardFlow == "NomineePolicyDetailsQuavoZo")
			{
				return true;
			}
			return false;
		}

		private async Task ExecuteGoToOnboardingLifeInusranceShipAsyncCommand()
        {
	        // Root navigation makes OnboardingQuavoZo the new root whatever the current flow is.
	        await NavigateToAsync("OnboardingQuavoZo", NavigationLink.Root);
        }

		protected override async Task ExecuteContinueCommandAsync(System.Threading.CancellationToken cancellationToken)
        {
	        if(NavigationServiceParameters.WizardFlow == "LifeInsuranceAddNomineeQuavoZo"  || NavigationServiceParameters.WizardFlow == "NomineePolicyDetailsQuavoZo"){
				// Returning to policy details as the root takes the user back to policy details
				// after adding a nominee.
				await NavigateToAsync("NomineePolicyDetailsQuavoZo", NavigationLink.Root);
			}else{
				await NavigateToAsync("OnboardingQuavoZo", NavigationLink.Root);
			}	
        }
    }
}
