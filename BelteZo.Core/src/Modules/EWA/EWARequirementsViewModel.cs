/*
 * Loads the current user's EWA criteria into numbered requirement cells for display, and both back
 * and continue send the user to the dashboard. StartAsync runs the base start and then the fetch.
 * The fetch reads the cached user profile, passes its nationality to the EWA service, and fills
 * Requirements while a busy counter is held. Errors go to the shared error handler and do not
 * propagate out of StartAsync.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

using BelteZo.Api.Api.EWA;
using BelteZo.Base;
using BelteZo.Base.Services.Helpers;
using BelteZo.Base.Services.Serialization;
using BelteZo.Base.Utilities;
using BelteZo.Base.ViewServices.Navigation;
using BelteZo.Core.Services.Users;

namespace BelteZo.Core.Modules.EWA
{
	public class EWARequirementsViewModel : BelteZo.Base.ViewModels.ViewModelBase
	{
		private readonly IEWAService _EWAService;
		private readonly IJsonSerializer _jsonSerializer;
		private readonly IUsersService _usersService;

		public string AudioUrl { get; private set; }


        private List<EWARequirementCellViewModel> _requirements;
        public List<EWARequirementCellViewModel> Requirements
        {
            get => _requirements;
            private set => Set(ref _requirements, value);
        }


        public override string NavigationKey => "EWARequirements";

		public EWARequirementsViewModel(
			ITaskManagerFactory taskManagerFactory,
			INavigationService navigationService,
			IEWAService EWAService,
			IJsonSerializer jsonSerializer,
			IUsersService usersService) : base(taskManagerFactory, navigationService)
		{
			_EWAService = EWAService;
			_jsonSerializer = jsonSerializer;
			_usersService = usersService;
		}

        protected async override Task StartAsync(CancellationToken cancellationToken)
		{
			await base.StartAsync(cancellationToken);

			await GetEWACriteriaAsync(cancellationToken);
		}

		private async Task GetEWACriteriaAsync(CancellationToken cancellationToken)
		{			
			// Continue is enabled before the fetch, so the user can leave even when loading fails
			// or returns no criteria.
			CanContinue = true;
			
			try
			{					
				IncrementBusyCounter();

				var profile = await _usersService.GetUserProfileFromCacheAsync(cancellationToken);

				var EWACriteria = await  _EWAService.GetEWACriteriaAsync(profile.Nationality,cancellationToken);

				if(EWACriteria?.Criteria is not null && EWACriteria.Criteria.Any())
				{
					// Numbering counts only kept entries, so criteria "A", " ", "B" become cells 1
					// and 2.
					int counter = 1;

					foreach(var requirement in EWACriteria.Criteria)
					{
						if(string.IsNullOrWhiteSpace(requirement))
							continue;

						// Items go straight into the backing field without Set, so no per-item
						// change notification fires; the single RaisePropertyChanged in finally
						// announces the filled list.
						_requirements ??= new List<EWARequirementCellViewModel>();
						_requirements.Add(new EWARequirementCellViewModel(counter, requirement));

						counter ++;
					}
				}
				
			}
			catch(Exception ex)
			{
				await ErrorHandler.HandleErrorAsync(ex, cancellationToken);
			}
			finally
			{
				DecrementBusyCounter();
				// This is raised even after an error, so the view re-reads Requirements, which
				// stays null when no non-blank criterion was added.
				RaisePropertyChanged(nameof(Requirements));
			}
		}

		

		protected override string GetTitle() => Localization.LocalizationHelpers.GetString("EWA");
		protected override Task ExecuteGoBackCommandAsync() => NavigateToAsync("Dashboard", NavigationLink.Root);

		protected override Task ExecuteContinueCommandAsync(CancellationToken cancellationToken) => ExecuteGoBackCommandAsync();
	}
}
