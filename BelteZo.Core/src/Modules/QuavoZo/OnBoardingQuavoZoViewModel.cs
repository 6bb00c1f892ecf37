/*
 * Drives the landing screen, exposing the shared details response for binding and loading the
 * benefits list in the background. StartAsync copies ValuePropsResponse from the shared navigation
 * parameters and raises a change only when it is present. At the same time,
 * GetValuePropsBenefitsDetails reads a JSON string from remote configuration and stores the parsed
 * list back on those shared parameters for other screens. Back navigation goes to the dashboard.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using BelteZo.Base.Services.Essentials;
using BelteZo.Base.Services.Helpers;
using BelteZo.Base.Utilities;
using BelteZo.Base.ViewModels;
using BelteZo.Base.ViewServices.Navigation;
using BelteZo.Models;
using BelteZo.Models.QuavoZo;
using Newtonsoft.Json;

namespace BelteZo.Core.Modules.QuavoZo
{
    public class OnBoardingQuavoZoViewModel : ViewModelBase
    {
        private ValuePropsQuavoZo _valuePropsQuavoZo;

        public readonly IRemoteConfigurationService _remoteConfigurationService;
        public ValuePropsQuavoZo ValuePropsQuavoZo
        {
            get => _valuePropsQuavoZo;
            private set => Set(ref _valuePropsQuavoZo, value, false);
        }
        public override string NavigationKey => "OnboardingQuavoZo";

        public OnBoardingQuavoZoViewModel(
            ITaskManagerFactory taskManagerFactory,
            INavigationService navigationService,
            IRemoteConfigurationService remoteConfigurationService
            )
            : base(taskManagerFactory, navigationService)
        {
            _remoteConfigurationService = remoteConfigurationService;
        }

        protected override async Task StartAsync(CancellationToken cancellationToken)
        {
            EventTracker.Log("Quavozo_landing_page_open_v1");

            // Runs fire-and-forget because the method is async void; StartAsync does not wait for
            // the benefits, and their errors are caught and logged inside it.
            GetValuePropsBenefitsDetails();

            try
            {
                // Writes the backing field directly; the explicit change below is raised only for
                // a non-null value, so a missing response leaves the view unchanged.
                _valuePropsQuavoZo = NavigationServiceParameters.QuavoZo.ValuePropsResponse;
                if (_valuePropsQuavoZo != null)
                {
                    RaisePropertyChanged(nameof(ValuePropsQuavoZo));
                }
            }
            catch (Exception exception)
            {
                await EventTracker.ErrorAsync(exception);
            }
        }

        private async void GetValuePropsBenefitsDetails()
        {
            try
            {
                // The key is resolved through FirebaseRemoteConfiguration with the flag set to
                // true. The string fetched for it is parsed as a JSON array of benefit entries,
                // and the list replaces the shared QuavoZoBenefitsDetails.
                var key = FirebaseRemoteConfiguration.GetKey("drararix_plus_benefit_values_map", true);
                NavigationServiceParameters.QuavoZo.QuavoZoBenefitsDetails = JsonConvert.DeserializeObject<IReadOnlyList<QuavoZoBenefitsDetails>>(await _remoteConfigurationService?.GetStringAsync(key));
            }
            catch (Exception exception)
            {
                // A failed fetch or parse is only reported to the event tracker, so the shared
                // benefits keep whatever value they had before.
                await EventTracker.ErrorAsync(exception);
            }
        }

        /// <summary>
        /// Back always goes to the dashboard regardless of how this screen was reached.
        /// </summary>
        protected override Task ExecuteGoBackCommandAsync()
        {
            EventTracker.Log("Quavozo_landing_page_go_back");
            return NavigateToAsync("Dashboard");
        }
    }
}
