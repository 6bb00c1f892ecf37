/*
 * Loads the first page of money-transfer history, 10 entries, when the card starts and shows at
 * most three of them as cell view models. Failures set an error flag, and a retry command runs the
 * same loader again. The view-all and details commands write the shared static
 * NavigationServiceParameters.MoneyTransfer fields before navigating. The loader writes backing
 * fields directly and raises both change notifications only in finally, so bindings see each
 * load's final state once.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using BelteZo.Base.Commands;
using BelteZo.Base.ErrorManagement;
using BelteZo.Base.Utilities;
using BelteZo.Base.ViewModels;
using BelteZo.Base.ViewServices.Navigation;
using BelteZo.Core.Modules.MoneyTransfer;
using BelteZo.Core.Services.MiddleNav;
using BelteZo.Core.Services.MoneyTransfer;
using BelteZo.Models;
using BelteZo.Models.Consts;
using BelteZo.Models.DashboardMiddleNav;
using static BelteZo.Models.NavigationServiceParameters;
using Xamarin.Essentials;

namespace BelteZo.Core.Modules.Dashboard.Cards
{
	public class RecentTransfersCardViewModel : ViewModelBase
	{
		readonly IMoneyTransferService _moneyTransferService;
		/// <summary>
		/// This cap is below the page size of 10 that the loader requests.
		/// </summary>
		const int MaxTransferCountToDisplay = 3;
		bool _hasError;
		List<MoneyTransferCellViewModel> _history;

		public bool HasError
		{
			get => _hasError;
			private set => Set(ref _hasError, value);
		}
		public List<MoneyTransferCellViewModel> History
		{
			get => _history;
			private set => Set(ref _history, value);
		}

		public readonly IAsyncCommand ViewAllHistoryAsyncCommand;
		public readonly IAsyncCommand TryAgainAsyncCommand;
		public readonly IAsyncCommand<MoneyTransferCellViewModel> ViewTransferDetailsAsyncCommand;

		public override string NavigationKey => "DashboardCardsRecentMoneyTransfer";

		public RecentTransfersCardViewModel(ITaskManagerFactory taskManagerFactory,
											INavigationService navigationService,
											IMoneyTransferService moneyTransferService) : base(taskManagerFactory, navigationService)
		{
			_moneyTransferService = moneyTransferService;
			ViewAllHistoryAsyncCommand = Command.Async(ExecuteViewAllHistoryCommandAsync);
			TryAgainAsyncCommand = Command.Async(ExecuteTryAgainCommandAsync);
			ViewTransferDetailsAsyncCommand = Command<MoneyTransferCellViewModel>.Async(ExecuteViewTransferDetailsCommandAsync);
		}

		/// <summary>
		/// Start and the retry command share this loader, so both reset the error flag and the list
		/// the same way.
		/// </summary>
		protected override Task StartAsync(CancellationToken cancellationToken) =>
			GetMoneyTransferHistoryAsync(cancellationToken);

		async Task ExecuteViewAllHistoryCommandAsync()
		{
			// These static settings are set before navigating, so the target screen opens on the
			// international history tab.
			NavigationServiceParameters.MoneyTransfer.Destination = MoneyTransferDestination.International;
			NavigationServiceParameters.MoneyTransfer.International_SelectedTopTab = MoneyTransferMainTabs.History;
			await NavigateToAsync("MoneyTransferMain", NavigationLink.Simple);
			Dictionary<string, string> parameters = new Dictionary<string, string>
			{
				["ScreenName"] = NavigationKey
			};
			EventTracker?.Log("v3_mt_continue_button_submit", parameters);
		}

		async Task ExecuteTryAgainCommandAsync() =>
			await TaskManager.ExecuteWithCancellationToken(GetMoneyTransferHistoryAsync);

		async Task ExecuteViewTransferDetailsCommandAsync(MoneyTransferCellViewModel transfer)
		{
			NavigationServiceParameters.MoneyTransfer.Destination = MoneyTransferDestination.International;

			// The Id is passed under "TransactionId"; a null transfer or null Data passes a null
			// id.
			NavigationService.AddParameter("TransactionId", transfer?.Data?.Id);
			await NavigateToAsync("MoneyTransferDetails", NavigationLink.Simple);
		}

		async Task GetMoneyTransferHistoryAsync(CancellationToken cancellationToken)
		{
			try
			{
				IncrementBusyCounter();
				// The backing fields are written without Set, so no notification fires while the
				// load is still running.
				_hasError = false;
				_history = new List<MoneyTransferCellViewModel>();

				MoneyTransferGetHistoryRequest request = new MoneyTransferGetHistoryRequest { PageNumber = 1, PageSize = 10 };
				var history = await _moneyTransferService.GetHistoryAsync(false, request, cancellationToken);
				// A null history counts as zero entries, so the loop adds nothing and an empty
				// list is shown.
				int transactionsCount = history?.Count ?? 0;
				// The loop always runs three times and stops adding at the entry count. For
				// example, 5 entries give cells for indices 0–2 and 2 entries give two cells. A
				// null entry is skipped rather than replaced by a later one, so a null at index 1
				// yields two cells.
				for (int i = 0; i < MaxTransferCountToDisplay; i++)
				{
					if (i < transactionsCount)
					{
						var transfer = history[i];
						if (transfer != null)
						{
							MoneyTransferCellViewModel cellViewModel = new MoneyTransferCellViewModel();
							await cellViewModel.SetDataAsync(transfer, cancellationToken);
							_history.Add(cellViewModel);
						}
					}
				}
			}
			catch (Exception ex)
			{
				await EventTracker?.ErrorAsync(ex);
				// On failure History becomes null and HasError becomes true until the next load
				// resets them.
				_history = null;
				_hasError = true;
			}
			finally
			{
				DecrementBusyCounter();
				// Raised on both success and failure paths, after the busy counter drops.
				RaisePropertyChanged(nameof(HasError));
				RaisePropertyChanged(nameof(History));
			}
		}
	}
}
