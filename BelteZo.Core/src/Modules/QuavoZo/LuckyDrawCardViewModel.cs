/*
 * Shows the lucky draw details taken from the QuavoZo response that LifeInsuranceCardViewModel
 * caches in NavigationServiceParameters.QuavoZo. This screen makes no fetch of its own, so it only
 * has data once that response is cached. The winner command checks a remote configuration flag and
 * opens the winner screen only when the flag is true; otherwise it just logs a monitoring event.
 */
using System;
using BelteZo.Base.Utilities;
using BelteZo.Base.ViewModels;
using BelteZo.Base.Commands;
using BelteZo.Base.ViewServices.Navigation;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using BelteZo.Base.Monitoring;
using BelteZo.Base.Services.Essentials;
using BelteZo.Base.Services.Helpers;
using BelteZo.Core.Services.QuavoZo;
using BelteZo.Models.QuavoZo;
using BelteZo.Localization;
using static BelteZo.Models.NavigationServiceParameters;
using BelteZo.Models;

namespace BelteZo.Core.Modules.QuavoZo
{
    public class LuckyDrawCardViewModel : ViewModelBase
    {
	    private readonly IRemoteConfigurationService _remoteConfigurationService;
	    
        private LuckyDrawDetails _luckyDrawDetails;
        public LuckyDrawDetails LuckyDrawDetails
        {
	        get => _luckyDrawDetails;
            private set => Set(ref _luckyDrawDetails, value);
        }

        public override string NavigationKey { get; } = "LuckyDrawContainer";
		
        public IAsyncCommand ShowLuckyDrawWinnerAsyncCommand { get; private set; }

        public LuckyDrawCardViewModel(
	        ITaskManagerFactory taskManagerFactory,
	        IRemoteConfigurationService remoteConfigurationService,
            INavigationService navigationService) 
	        : base(taskManagerFactory, navigationService)
        {
	        _remoteConfigurationService = remoteConfigurationService;
            ShowLuckyDrawWinnerAsyncCommand = Command.Async(ExecuteShowLuckyDrawWinnerAsync);
        }

        protected override async Task StartAsync(System.Threading.CancellationToken cancellationToken)
        {
            try
            {
                ValuePropsQuavoZo valuePropsObject = NavigationServiceParameters.QuavoZo.ValuePropsResponse;
                // A missing cached response or Data throws here, and the catch logs it, leaving
                // LuckyDrawDetails null.
                _luckyDrawDetails = valuePropsObject.Data.LuckyDrawDetails;
				// Notifies only when the cached response held lucky draw details.
				if(_luckyDrawDetails != null){
					RaisePropertyChanged(nameof(LuckyDrawDetails));
				}
            }
            catch (Exception ex)
            {
                await EventTracker.ErrorAsync(ex);
            }
        }
		
		
		private async Task ExecuteShowLuckyDrawWinnerAsync()
        {
	        // The key is built by FirebaseRemoteConfiguration.GetKey and then looked up through
	        // the injected remote configuration service.
	        var luckyDrawConfigKey = FirebaseRemoteConfiguration.GetKey("drararix_plus_new_lucky_draw_screen_enabled", true);
			// Passes false as the second argument. Whenever the flag resolves to false, the user
			// stays on this screen and only the monitoring event is logged.
			var newLuckyDrawFlag = await _remoteConfigurationService.GetBooleanAsync(luckyDrawConfigKey,false);
			if(newLuckyDrawFlag){
				await NavigateToAsync("LuckyDrawWinnerQuavoZo", NavigationLink.Simple);
			}else{
				MonitoringHelpers.LogEvent("Quavozo_landing_page_open");
			}
        }
    }
}
