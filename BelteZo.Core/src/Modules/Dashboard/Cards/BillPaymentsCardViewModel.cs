/*
 * Backs the dashboard card for bill payments and Nol top-up. StartAsync reads an
 * environment-specific remote flag that exposes the top-up option, and the pay command just logs
 * and opens the bill payments main page. The top-up command reads a second remote flag to choose
 * between the Nol recharge screens and the biller-based path. On that path it counts matching
 * billers to pick a destination. On any exception it logs the error and falls back to the main
 * page of the chosen path.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using BelteZo.Base.Commands;
using BelteZo.Base.Services.Essentials;
using BelteZo.Base.Services.Helpers;
using BelteZo.Base.Utilities;
using BelteZo.Base.ViewModels;
using BelteZo.Base.ViewServices.Navigation;
using BelteZo.Core.Helpers;
using BelteZo.Core.Services.BillPayments;
using BelteZo.Models;
using BelteZo.Models.Consts;

namespace BelteZo.Core.Modules.Dashboard.Cards
{
	public class BillPaymentsCardViewModel : ViewModelBase
	{
		private readonly IBillPaymentsService _billPaymentsService;
		private readonly IRemoteConfigurationService _remoteConfigurationService;

		public override string NavigationKey => "Dashboard";

		public bool EnableNolTopup { get; private set; }

		public IAsyncCommand PayNowAsyncCommand { get; }
		public IAsyncCommand TopupNowAsyncCommand { get; }

		public BillPaymentsCardViewModel(
			IBillPaymentsService billPaymentsService,
			ITaskManagerFactory taskManagerFactory,
			INavigationService navigationService,
			IRemoteConfigurationService remoteConfigurationService)
			: base(taskManagerFactory, navigationService)
		{
			_billPaymentsService = billPaymentsService;
			_remoteConfigurationService = remoteConfigurationService;

			PayNowAsyncCommand = Command.Async(ExecutePayNowCommandAsync);
			TopupNowAsyncCommand = Command.Async(ExecuteTopupNowCommandAsync);
		}

		protected override async Task StartAsync(CancellationToken cancellationToken)
		{
			CanContinue = true;

			var env = Environments.Current;
			// Production uses the bare key and other environments append their name, e.g. env "QA"
			// gives "enable_nol_topup_QA".
			var enableNolTopupKey = env == "PROD"
				? "enable_nol_topup"
				: "enable_nol_topup_" + env;
			EnableNolTopup = await _remoteConfigurationService.GetBooleanAsync(enableNolTopupKey);
			// The notification is raised only when the flag is true, because a false result leaves
			// the property at its default value and nothing changes for the view.
			if (EnableNolTopup) /* Trigger update when our data is ready */
				RaisePropertyChanged(nameof(EnableNolTopup));
		}
		
		private async Task ExecutePayNowCommandAsync()
		{
			EventTracker?.Log("dashboard_bill");
			await this.NavigateToAsync("BillPaymentsMain");
		}

		/// <summary>
		/// The command's parameterless entry point runs the token-taking overload through the task
		/// manager, which supplies the cancellation token.
		/// </summary>
		private Task ExecuteTopupNowCommandAsync() =>
			TaskManager.ExecuteWithCancellationToken(ExecuteTopupNowCommandAsync);

		private async Task ExecuteTopupNowCommandAsync(CancellationToken cancellationToken)
		{
			var bottomNavKey = FirebaseRemoteConfiguration.GetKey("enable_nol_bottom_nav", true);
			// This flag is read outside the try block because the catch fallback needs it to
			// choose its destination.
			var isNolBottomNavEnabled = await _remoteConfigurationService.GetBooleanAsync(bottomNavKey);
			try
			{
				IncrementBusyCounter();
				if (isNolBottomNavEnabled)
				{
					var biller = await _billPaymentsService.GetNolRechargeDetailsAsync(cancellationToken);
					// With no saved Nol recharge details the user is sent to enter a new card;
					// otherwise the recharge main page opens with the Nol tab preselected.
					if (biller == null || biller.Count() == 0)
					{
						await this.NavigateToAsync("EnterNewNolCardDetails");
					}
					else
					{
						NavigationServiceParameters.Nol.SelectedTopTab = NolRechargeMainTabs.Nol;
						await this.NavigateToAsync("NolRechargeMain");
					}
				}
				else
				{
					EventTracker?.Log("dashboard_nol_bill");
					var billers = await _billPaymentsService.GetBillersAsync(cancellationToken);
					var nolBillers = billers
						.Where(b => b.ProviderCode.EqualsCI("784000000000014"));
					// The number of billers with the Nol provider code decides the route: 0 starts
					// adding a first card, 1 passes that biller on and opens its packages, and 2
					// or more open the bill payments main page.
					var nolCount = nolBillers?.Count() ?? 0;
					if (nolCount == 0)
					{
						await this.NavigateToAddFirstNolCardAsync(cancellationToken);
					}
					else if (nolCount == 1)
					{
						var biller = nolBillers.First();
						NavigationService.AddParameter("BillPaymentSelectedBiller", biller);

						var target = biller == null ? "BillPaymentsMain" : "BillPaymentsPackages";
						await this.NavigateToAsync(target);
					}
					else
					{
						await this.NavigateToAsync("BillPaymentsMain");
					}
				}
			}
			catch (Exception e)
			{
				await EventTracker.ErrorAsync(e);
				await this.NavigateToAsync(isNolBottomNavEnabled
					? "NolRechargeMain"
					: "BillPaymentsMain");
			}
			finally
			{
				DecrementBusyCounter();
			}
		}

		private async Task NavigateToAddFirstNolCardAsync(CancellationToken cancellationToken)
		{
			// Finds the UAE Transport category, then the Nol provider within it. The parameters
			// are filled and the biller detail page opened only when both lookups give a result.
			var categories = await _billPaymentsService.GetCategoriesAsync(CountryHelper.UAE.Code2, cancellationToken);
			// First returns null if no Transport category exists; the null check below then
			// skips everything, so the tap navigates nowhere and no error is raised.
			var transportCategory = categories.First(cat => cat.CategoryName.EqualsCI("Transport"));
			if (transportCategory != null)
			{
				var providers = await _billPaymentsService.GetProvidersAsync(CountryHelper.UAE.Code2, transportCategory.CategoryId, cancellationToken);
				var nolProvider = providers.First(provider => provider.ProviderCode.EqualsCI("784000000000014"));
				if (nolProvider != null)
				{
					// These parameters make dismissing country selection return to Dashboard, mark
					// this card as the origin, and preselect the UAE, the Transport category and
					// the Nol provider.
					this.NavigationService.AddParameter("SelectCountryDismissModalDestination", "Dashboard");
					NavigationServiceParameters.CountrySelectionOrigin = this.NavigationKey;
					NavigationService.AddParameter(
						"BillPaymentsSelectedCountry",
						CountryHelper.UAE);
					NavigationServiceParameters.SelectCountryTransferType = "BillPayment";
					NavigationService.AddParameter(
						"SelectedCategory",
						transportCategory);
					NavigationService.AddParameter(
						"SelectedProvider",
						nolProvider);
					await NavigateToAsync("BillerDetail");
				}
			}
		}
	}
}
