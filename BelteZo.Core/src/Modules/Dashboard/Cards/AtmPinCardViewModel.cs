/*
 * Backs a dashboard card with a single async command that routes the user toward revealing their
 * ATM PIN. On tap it records the origin in shared navigation parameters and logs an event. It then
 * loads the cached user profile and picks one destination. The choices are a try-again page while
 * a block is active, requirements for a verified user with valid identification, a generic error
 * for an unverified one, a congratulations page while ID validation runs, and otherwise the ID
 * update wizard.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using BelteZo.Base.Commands;
using BelteZo.Base.Utilities;
using BelteZo.Base.ViewModels;
using BelteZo.Base.ViewServices.Navigation;
using BelteZo.Core.Helpers;
using BelteZo.Core.Services.Users;
using BelteZo.Models;
using BelteZo.Models.Consts;

namespace BelteZo.Core.Modules.Dashboard.Cards
{
	public class AtmPinCardViewModel : ViewModelBase
	{
		private readonly IUsersService _usersService;

		public override string NavigationKey => "DashboardCardsAtmPin";

		public IAsyncCommand SeeAtmPinAsyncCommand { get; }

		public AtmPinCardViewModel(
			ITaskManagerFactory taskManagerFactory,
			INavigationService navigationService,
			IUsersService usersService)
			: base(taskManagerFactory, navigationService)
		{
			this._usersService = usersService;
			this.SeeAtmPinAsyncCommand = Command.Async(this.ExecuteSeeAtmPinCommandAsync);
		}

		protected override Task StartAsync(CancellationToken cancellationToken)
		{
			// Nothing is loaded up front; the profile is read only when the command runs.
			return Task.CompletedTask;
		}

		private async Task ExecuteSeeAtmPinCommandAsync()
		{
			NavigationServiceParameters.PinReveal.Origin = "Dashboard";
			EventTracker?.Log("atmpin_dashboard");
			this.NavigationService.AddParameter("Destination", "Dashboard");
			var userProfile = await TaskManager.ExecuteWithCancellationToken(_usersService.GetUserProfileFromCacheAsync);

			var endDate = userProfile.AtmPinBlockEndDate;
			// The block check comes first, so a blocked user never reaches the identification
			// branches even with valid ID. Raw ticks are compared with UtcNow, so the stored end
			// date is effectively read as UTC.
			if (endDate.HasValue && endDate.Value.Ticks > DateTime.UtcNow.Ticks)
			{
				// User has been blocked, go to Try Again page
				await this.NavigateToAsync("PinRevealTryAgain");
			}
			else if (IdentificationHelpers.IsIdentificationValid(userProfile))
			{
				if (!userProfile.IsVerified)
				{
					await TaskManager.ExecuteWithCancellationToken(ct =>
						ErrorHandler.HandleErrorAsync("Generic", ct));
				}
				else
				{
					await this.NavigateToAsync("PinRevealRequirements");
				}
			}
			else if (IdentificationHelpers.IsUserIdValidating(userProfile))
			{
				// ID validation is in progress
				await this.NavigateToAsync("PinRevealCongratulations");
			}
			else
			{
				await StartUpdateIdFlowAsync();
			}
		}

		private async Task StartUpdateIdFlowAsync()
		{
			// The wizard flow, finish destination and update mode are set on shared parameters
			// before navigating, so they are in place when PrepareSignUp opens.
			NavigationServiceParameters.WizardFlow = "PinRevealUpdateEmiratesId";
			NavigationServiceParameters.KYC.FinishDestinationKey = "Dashboard";
			NavigationServiceParameters.KYC.IdentificationUpdateMode = IdentificationUpdateMode.Update;
			await this.NavigateToAsync("PrepareSignUp");
		}
	}
}
