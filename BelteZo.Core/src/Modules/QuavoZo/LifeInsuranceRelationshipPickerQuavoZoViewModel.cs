/*
 * Fetches the list of nominee relationships on start and records the relationship the user picks.
 * Continue is enabled only when the picked relationship has a non-blank name. On Continue, the
 * pick is written to NavigationServiceParameters.QuavoZo.LifeInsuranceRelationshipQuavoZoResponse
 * and the app navigates back. Going back while WizardFlow is "LifeInsuranceAddNomineeQuavoZo"
 * dismisses to the add-nominee screen instead of the default back navigation.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using BelteZo.Base.Commands;
using BelteZo.Base.Utilities;
using BelteZo.Base.ViewModels;
using BelteZo.Base.ViewServices.Navigation;
using BelteZo.Core.Services.QuavoZo;
using BelteZo.Localization;
using BelteZo.Models.QuavoZo;
using static BelteZo.Models.NavigationServiceParameters;
using BelteZo.Models;

namespace BelteZo.Core.Modules.QuavoZo
{
    public class LifeInsuranceRelationshipPickerQuavoZoViewModel : ViewModelBase
    {
        private LifeInsuranceRelationshipQuavoZo _lifeInsuranceRelationshipQuavoZo;
        public LifeInsuranceRelationshipQuavoZo LifeInsuranceRelationshipQuavoZo
        {
            get => _lifeInsuranceRelationshipQuavoZo;
            private set => Set(ref _lifeInsuranceRelationshipQuavoZo, value);
        }

        private LifeInsuranceRelationshipQuavoZoResponse _selectedLifeInsuranceRelationshipQuavoZoResponse;
        public LifeInsuranceRelationshipQuavoZoResponse SelectedLifeInsuranceRelationshipQuavoZoResponse
        {
            get => _selectedLifeInsuranceRelationshipQuavoZoResponse;
            // Assigning through this setter also recomputes CanContinue. The selection command
            // writes the backing field instead, so it calls SetCanContinue itself.
            private set
            {
                Set(ref _selectedLifeInsuranceRelationshipQuavoZoResponse, value);
                SetCanContinue();
            }
        }

        private readonly IQuavoZoService _quavoZoService;
        /// <summary>
        /// A public field, assigned once in the constructor.
        /// </summary>
        public IAsyncCommand<LifeInsuranceRelationshipQuavoZoResponse> SelectRelationshipAsyncCommand;

        public LifeInsuranceRelationshipPickerQuavoZoViewModel(
            ITaskManagerFactory taskManagerFactory,
            INavigationService navigationService,
			IQuavoZoService quavoZoService) : base(taskManagerFactory, navigationService)
        {
            _quavoZoService = quavoZoService;
            SelectRelationshipAsyncCommand = Command<LifeInsuranceRelationshipQuavoZoResponse>.Async(ExecuteSelectRelationshipAsync);
        }
        
        public override string NavigationKey { get; } = "LifeInsuranceRelationshipPickerQuavoZo";

        protected override string GetTitle() => LocalizationHelpers.GetString("QuavoZo_Relationship_With_Nominee_Title");
        
        protected override async Task StartAsync(CancellationToken cancellationToken)
        {
            EventTracker?.Log("Quavozo_lifeinsurance_relationship_page_open");
			try
            {
                IncrementBusyCounter();
                // If the service throws, the field keeps its earlier value, which is null on a
                // first start. The check in the finally block then skips the change notification.
                _lifeInsuranceRelationshipQuavoZo = await _quavoZoService.GetQuavoZoLifeInsuranceRelationships(cancellationToken);
            }
            catch (Exception ex)
            {
                await EventTracker.ErrorAsync(ex);
            }
            finally
            {
                DecrementBusyCounter();
                // Notifies only after a successful load, so the view is never told about a null
                // list.
                if (_lifeInsuranceRelationshipQuavoZo != null)
                {
                    RaisePropertyChanged(nameof(LifeInsuranceRelationshipQuavoZo));
                }
            }
        }
        
        private async Task ExecuteSelectRelationshipAsync(LifeInsuranceRelationshipQuavoZoResponse selectRelationship)
        {
            // Routes the selection through TaskManager so it runs with a cancellation token.
            await TaskManager.ExecuteWithCancellationToken(ct => ExecuteSelectRelationshipAsync(selectRelationship, ct));
        }
        
        private Task ExecuteSelectRelationshipAsync(LifeInsuranceRelationshipQuavoZoResponse selectRelationship, CancellationToken ct)
        {
            // Writing the field directly raises no PropertyChanged for the selected item; only
            // CanContinue is updated.
            _selectedLifeInsuranceRelationshipQuavoZoResponse = selectRelationship;
            SetCanContinue();
            return Task.CompletedTask;
        }

        protected override Task ExecuteContinueCommandAsync(CancellationToken cancellationToken)
        {
            // The selection is published to shared state before going back, because the navigation
            // itself passes no result.
            NavigationServiceParameters.QuavoZo.LifeInsuranceRelationshipQuavoZoResponse = SelectedLifeInsuranceRelationshipQuavoZoResponse;
            return NavigationService.NavigateBackAsync();
        }

        protected override async Task ExecuteGoBackCommandAsync()
        {
            if(NavigationServiceParameters.WizardFlow == "LifeInsuranceAddNomineeQuavoZo")
            {
                // Both branches dismiss to the add-nominee screen. A relationship already stored
                // in shared state is kept as it is.
                if(NavigationServiceParameters.QuavoZo.LifeInsuranceRelationshipQuavoZoResponse != null) await NavigateToAsync("LifeInsuranceAddNomineeQuavoZo", NavigationLink.Dismiss);
				else
				{
					NavigationServiceParameters.QuavoZo.LifeInsuranceRelationshipQuavoZoResponse = null;
					await NavigateToAsync("LifeInsuranceAddNomineeQuavoZo", NavigationLink.Dismiss);
				}
            }
            else await base.ExecuteGoBackCommandAsync();
        }

        private void SetCanContinue()
        {
            // Assumes a non-null selection, since Name is read without a null check. A null, empty
            // or whitespace-only Name such as " " leaves Continue disabled.
            CanContinue = !(string.IsNullOrWhiteSpace(_selectedLifeInsuranceRelationshipQuavoZoResponse.Name));
        }
    }
}
