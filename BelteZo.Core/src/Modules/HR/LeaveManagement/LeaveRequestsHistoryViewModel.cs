/*
 * Builds the paged leave-request history screen: each load asks the HR service for ten requests of
 * the current page, sorts that page newest first, wraps each request in a row view model and
 * appends it to one shared list. The page counter, the list and the last month and year seen are
 * kept across loads, so the load-more command continues where the previous load stopped.
 * StartAsync resets all three before the first load. A separate command logs an event and opens
 * the new-request screen.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using BelteZo.Base.Commands;
using BelteZo.Base.Utilities;
using BelteZo.Base.ViewModels;
using BelteZo.Base.Services.Helpers;
using BelteZo.Base.ViewServices;
using BelteZo.Base.ViewServices.Navigation;
using BelteZo.Core.Services.HR;
using BelteZo.Localization;

namespace BelteZo.Core.Modules.HR.LeaveManagement
{
    public class LeaveRequestsHistoryViewModel : ViewModelBase
    {
        private readonly IHRService _leaveRequestsService;
        private readonly IDialogService _dialogService;

        private List<LeaveRequestViewModel> _leaveRequests;
        private bool _showNoLeavesView;
        private int _currentPage;

        public List<LeaveRequestViewModel> LeaveRequests
        {
            get => _leaveRequests;
            private set => Set(ref _leaveRequests, value);
        }

        public bool ShowNoLeavesView
        {
            get => _showNoLeavesView;
            private set => Set(ref _showNoLeavesView, value);
        }

        public IAsyncCommand ViewLeaveRequestAsyncCommand { get; }

        public IAsyncCommand LoadMoreAsyncCommand { get; }

        /// <summary>
        /// Holds the month and year of the last row added, so the next row can tell whether it
        /// starts a new month; (0, 0) matches no real date.
        /// </summary>
        private (int Month, int Year) _currentMonthAndYear = (0, 0);

        public LeaveRequestsHistoryViewModel(
            ITaskManagerFactory taskManagerFactory,
            INavigationService navigationService,
            IDialogService dialogService,
            IHRService leaveRequestsService)
            : base(taskManagerFactory, navigationService)
        {
            _leaveRequestsService = leaveRequestsService;
            _dialogService = dialogService;

            ViewLeaveRequestAsyncCommand = Command.Async(ExecuteLeaveRequestCommandAsync);
            LoadMoreAsyncCommand = Command.Async(ExecuteLoadMoreCommandAsync);
        }

        public override string NavigationKey => "LeaveRequestsHistory";

		protected override async Task StartAsync(CancellationToken cancellationToken)
		{
			await base.StartAsync(cancellationToken);
			
			// Reset before loading so the first row of a fresh visit always gets a month header
			// and paging starts again from page one.
			_currentMonthAndYear = (0, 0); 
            _currentPage = 1;
			_leaveRequests?.Clear();
            await LoadHistoryAsync(cancellationToken);
		}

		private async Task ExecuteLeaveRequestCommandAsync()
        {
            // Runs through the task manager, which supplies the cancellation token the navigation
            // step needs.
            await TaskManager.ExecuteWithCancellationToken(ExecuteNewLeaveRequestCommandAsync);
        }

        private async Task ExecuteNewLeaveRequestCommandAsync(CancellationToken cancellationToken)
        {
            try
            {
                EventTracker?.Log("hr_leaverequest_requestleave_history");
                await NavigateToAsync("LeaveRequestsNewRequest");
            }
            catch (Exception e)
            {
                // Failures go to the shared error handler instead of leaving the command.
                await ErrorHandler.HandleErrorAsync(e, cancellationToken);
            }
        }

        private Task ExecuteLoadMoreCommandAsync() => TaskManager.ExecuteWithCancellationToken(LoadHistoryAsync);

		private async Task LoadHistoryAsync(CancellationToken cancellationToken)
		{
			try
			{
				// Paired with the decrement in finally, so the busy state is released on the early
				// return and on errors as well.
				IncrementBusyCounter();

				if (_leaveRequests == null)
				{	
					_leaveRequests = new List<LeaveRequestViewModel>();
				}

                // A short page means the end was reached: with _currentPage 3 and only 15 rows
                // (fewer than 20), no request is sent.
                if (_currentPage > 1 && _leaveRequests.Count < 10 * (_currentPage - 1))
                {
                    _currentPage += 1;
                    return;
                }
				
				// Page size is fixed at 10, which the end-of-list check above relies on.
				var requests = await _leaveRequestsService.GetLeaveRequestsAsync(10, _currentPage, cancellationToken);

			    if (requests.Any())
                {
                    // Sorting is done only within this page, and ParseExact throws on any
                    // StartDate not in this exact format, which the catch below handles.
                    requests = requests.OrderByDescending(request =>
                        DateTime.ParseExact(request.StartDate, "yyyy-MM-dd'T'HH:mm:ss", CultureInfo.InvariantCulture))
                        .AsReadOnly();
                    foreach(var request in requests)
                    {
                        var firstRequestDate = DateTime.Parse(request.StartDate);
                        var month = firstRequestDate.Month;
                        var year = firstRequestDate.Year;

                        var cellViewModel = new LeaveRequestViewModel();
                        await cellViewModel.SetDataAsync(request, cancellationToken);

                        // Compared against the last row added, even from an earlier page: rows for
                        // March, March and February flag the first March row and the February row.
                        if (year != _currentMonthAndYear.Year || month != _currentMonthAndYear.Month)
                        {
                            cellViewModel.IsFirstTransferInMonth = true;
                            _currentMonthAndYear = (Month: month, Year: year);
                        }

                        _leaveRequests.Add(cellViewModel);
                    }
                    // Rows are added to the existing list without its setter, so the change is
                    // raised by hand.
                    RaisePropertyChanged(nameof(LeaveRequests));
				    // The page only advances when rows came back, so an empty page is requested
				    // again on the next load.
				    _currentPage += 1;
                }
                else
                {
                    if (_leaveRequests.Count == 0)
                    {
                        // The empty view is set only when the whole list has no items, so a
                        // later page that comes back empty does not hide the rows already shown.
                        _showNoLeavesView = true;
                        RaisePropertyChanged(nameof(ShowNoLeavesView));
                    }
                }
			}
			catch (Exception e)
			{
				await ErrorHandler.HandleErrorAsync(e, cancellationToken);
			}
			finally
			{
				DecrementBusyCounter();
			}
		}
	}
}
