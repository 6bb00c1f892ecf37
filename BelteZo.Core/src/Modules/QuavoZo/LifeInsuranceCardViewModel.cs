/*
 * Loads the QuavoZo details when the screen starts and exposes their life insurance policy part
 * for binding. It also caches the whole response in the shared NavigationServiceParameters.QuavoZo
 * state, where LuckyDrawCardViewModel and the nominee command below read it back. The nominee
 * command therefore depends on StartAsync having run first. It then sends the user either into the
 * add-nominee flow or to the policy details screen.
 */
using System;
using System.Threading.Tasks;
using BelteZo.Base.Commands;
using BelteZo.Base.Utilities;
using BelteZo.Base.ViewModels;
using BelteZo.Base.ViewServices.Navigation;
using BelteZo.Core.Services.QuavoZo;
using BelteZo.Models.QuavoZo;
using static BelteZo.Models.NavigationServiceParameters;
using BelteZo.Models;

namespace BelteZo.Core.Modules.QuavoZo
{
    public class LifeInsuranceCardViewModel : ViewModelBase
    {
	    /// <summary>
	    /// Assigned once in the constructor and used only by StartAsync to fetch the details.
	    /// </summary>
	    private IQuavoZoService _quavoZoService;
	    
        private LifeInsurancePolicyDetails _lifeInsurancePolicyDetails;
        public LifeInsurancePolicyDetails LifeInsurancePolicyDetails
        {
	        get => _lifeInsurancePolicyDetails;
            private set => Set(ref _lifeInsurancePolicyDetails, value);
	        
        }

		public IAsyncCommand NavigateToNomineeDetailsScreensAsyncCommand { get; set; }


		public LifeInsuranceCardViewModel(ITaskManagerFactory taskManagerFactory,
		    INavigationService navigationService,
	        IQuavoZoService quavoZoService) : base(taskManagerFactory, navigationService)
		    {
				_quavoZoService = quavoZoService;
				
				NavigateToNomineeDetailsScreensAsyncCommand = Command.Async(NavigateToNomineeDetailsScreensAsync);
				
			}

		public override string NavigationKey { get; } = "LifeInsuranceContainer";
		
        private Task NavigateToNomineeDetailsScreensAsync()
        {
			// This shared flag is set on both branches below, before the route is chosen.
			NavigationServiceParameters.QuavoZo.isUserNavigatingFromLandingPage = true;
			
			// Reads the response that StartAsync cached, so this assumes StartAsync finished
			// loading; if it failed, missing details fall through to the policy details screen.
			ValuePropsQuavoZo valuePropsObject = NavigationServiceParameters.QuavoZo.ValuePropsResponse;

			// All three conditions must hold to enter the add-nominee flow. For example, details
			// present with NomineeDetails null and IsActive true go to add-nominee. A policy that
			// already has a nominee, or one that is inactive, falls through to the policy details
			// screen.
			if(valuePropsObject?.Data?.LifeInsurancePolicyDetails != null && valuePropsObject.Data.LifeInsurancePolicyDetails.NomineeDetails == null && valuePropsObject.Data.LifeInsurancePolicyDetails.IsActive){
				NavigationServiceParameters.QuavoZo.AddNomineeFlowSelectedCountryCode = null;
				// Other screens branch on WizardFlow. With "OnboardingQuavoZo", the result status
				// screen shows "Next" and its Continue returns to OnboardingQuavoZo.
				NavigationServiceParameters.WizardFlow = "OnboardingQuavoZo";
				return NavigateToAsync("LifeInsuranceAddNomineeQuavoZo", NavigationLink.Simple);
			}

			// Logged only on the policy-details route. The value is "true" when there are no
			// nominee details, for example an inactive policy without a nominee.
			var log_params = new System.Collections.Generic.Dictionary<string, string> {
				{"is_nominee_details_empty", (valuePropsObject?.Data?.LifeInsurancePolicyDetails?.NomineeDetails == null ? "true": "false")}
			};
			EventTracker?.Log("Quavozo_lifeinsurance_onboarding_screen_click_life_insurance_cta", log_params);

			return NavigateToAsync("NomineePolicyDetailsQuavoZo", NavigationLink.Simple);

        }	
	

        protected override async Task StartAsync(System.Threading.CancellationToken cancellationToken)
        {
	        try
	        {
		        // The finally block decrements the busy counter, so the counter stays balanced
		        // even when the fetch throws.
		        IncrementBusyCounter();
		        var valuePropsObject = await _quavoZoService.GetQuavoZoDetails(cancellationToken);
		        NavigationServiceParameters.QuavoZo.ValuePropsResponse = valuePropsObject;
		        // If the response or its Data is null, this line throws. The catch below logs the
		        // error, and no property change is raised.
		        _lifeInsurancePolicyDetails = valuePropsObject.Data.LifeInsurancePolicyDetails;
		        RaisePropertyChanged(nameof(LifeInsurancePolicyDetails));
	        }
	        catch (Exception ex)
	        {
		        await EventTracker.ErrorAsync(ex);
	        }
	        finally
	        {
		        DecrementBusyCounter();
	        }
        }
    }
}
