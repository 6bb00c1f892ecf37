/*
 * Builds a leave request from a chosen leave type and a start and end date picked in the platform
 * calendar dialog. The balances arrive through the "LeavesBalance" navigation parameter, and the
 * first one is preselected at start. Every change of type or date re-runs SetCanContinue. It
 * allows Continue only when a type is chosen and both dates are set with start not after end.
 * Submitting checks the dates again and posts the request. It then reloads the balances into the
 * navigation parameters and replaces the form with the Congratulations screen.
 */
using BelteZo.Base;
using BelteZo.Base.Commands;
using BelteZo.Base.Utilities;
using BelteZo.Base.ViewModels;
using BelteZo.Base.ViewServices;
using BelteZo.Base.ViewServices.Navigation;
using BelteZo.Core.Services.HR;
using BelteZo.Localization;
using BelteZo.Models;
using BelteZo.Models.HR.LeaveManagement;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using static BelteZo.Localization.Strings;

namespace BelteZo.Core.Modules.HR.LeaveManagement
{
    public class LeaveRequestsNewRequestViewModel : ViewModelBase
    {
        private readonly IPlatformService _platformService;
        private readonly IDialogService _dialogService;
        private readonly IHRService _leaveRequestsService;
        /// <summary>
        /// The balance entry whose type was picked; it supplies the remaining-balance value logged
        /// on submit.
        /// </summary>
        private LeaveBalance _selectedLeaveBalance;
        /// <summary>
        /// Created by whichever select command runs first; DateTime.MinValue in either date means
        /// that date has not been picked yet.
        /// </summary>
        private LeaveRequest _leaveRequest;

        public override string NavigationKey => "LeaveRequestsNewRequest";
        public IAsyncCommand SelectStartDateAsyncCommand { get; private set; }
        public IAsyncCommand SelectEndDateAsyncCommand { get; private set; }
        public IAsyncCommand UploadAttachmentAsyncCommand { get; private set; }
        public IAsyncCommand<LeaveBalance> SelectLeaveTypeAsyncCommand { get; private set; }
        public IAsyncCommand SubmitRequestCommand { get; private set; }
        public List<LeaveBalance> LeavesBalance { get; private set; }

        /// <summary>
        /// Both this setter and LeaveRequest's recompute CanContinue; the select commands change
        /// _leaveRequest in place, so they raise the change and call SetCanContinue themselves.
        /// </summary>
        public LeaveBalance SelectedLeaveBalance
        {
            get => _selectedLeaveBalance;
            private set
            {
                Set(ref _selectedLeaveBalance, value);
                SetCanContinue();
            }
        }

        public LeaveRequest LeaveRequest
        {
            get => _leaveRequest;
            set
            {
                Set(ref _leaveRequest, value);
                SetCanContinue();
            }
        }

        public LeaveRequestsNewRequestViewModel(
            IPlatformService platformService,
            IDialogService dialogService,
            ITaskManagerFactory taskManagerFactory,
            INavigationService navigationService,
            IHRService leaveRequestsService)
            : base(taskManagerFactory, navigationService)
        {
            _platformService = platformService;
            _leaveRequestsService = leaveRequestsService;

            _dialogService = dialogService;

            SelectStartDateAsyncCommand = Command.Async(ExecuteSelectStartDateCommandAsync);
            SelectEndDateAsyncCommand = Command.Async(ExecuteSelectEndDateCommandAsync);
            SelectLeaveTypeAsyncCommand = Command<LeaveBalance>.Async(ExecuteSelectLeaveTypeCommandAsync);
            SubmitRequestCommand = Command.Async(ExecuteSubmitRequestCommandAsync);
        }

        protected override string GetTitle() => Strings.LeaveRequests_RequestaLeave;

        protected override async Task StartAsync(CancellationToken cancellationToken)
        {
            await base.StartAsync(cancellationToken);
            LeavesBalance = NavigationService.GetParameter<List<LeaveBalance>>("LeavesBalance");
            // If the parameter is missing, null is passed, which leaves the type id at -1 and
            // Continue off.
            await ExecuteSelectLeaveTypeCommandAsync(LeavesBalance?[0]);
        }

        private async Task ExecuteSubmitRequestCommandAsync()
        {
            // Runs the submit through TaskManager so it gets a cancellation token.
            await TaskManager.ExecuteWithCancellationToken(ExecuteSubmitLeaveRequestCommandAsync);
        }

        private async Task ExecuteSubmitLeaveRequestCommandAsync(CancellationToken cancellationToken)
        {
            // Ignores a repeat tap while a submit is running, and a form where nothing was ever
            // picked.
            if (IsBusy || LeaveRequest == null)
                return;

            try
            {
                IncrementBusyCounter();

                // TypeId 1 is logged as "Annual" and every other id as "Sick"; the balance entry
                // is null when no type is selected, and a missing note or attachment name is
                // logged as an empty string.
                var eventArgs = new Dictionary<string, string>
                {
                    {"Leave Type", LeaveRequest.TypeId == 1 ? "Annual" : "Sick"},
                    {"Leave Balance", SelectedLeaveBalance?.GetRemainingBalance(LeaveRequest.StartDate, LeaveRequest.EndDate).ToString()},
                    {"Leave Duration", LeaveRequest.GetDuration().ToString()},
                    {"Note", LeaveRequest?.Note == null ? string.Empty : LeaveRequest.Note },
                    {"Attachment Name", string.IsNullOrWhiteSpace(LeaveRequest.AttachmentName) ? string.Empty : LeaveRequest.AttachmentName }
                };

                EventTracker?.Log("hr_leaverequest_request_submitrequest", eventArgs);

                // Each failed date check shows an error dialog and returns before anything is
                // posted; finally still releases the busy counter.
                if (LeaveRequest.StartDate > LeaveRequest.EndDate)
                {
                    await _dialogService.ShowAsync(GetErrorTitle(), GetEndDateError(), Strings.CTA_Ok, cancellationToken);
                    return;
                }

                if (LeaveRequest.EndDate < LeaveRequest.StartDate)
                {
                    await _dialogService.ShowAsync(GetErrorTitle(), GetStartDateError(), Strings.CTA_Ok, cancellationToken);
                    return;
                }

                // MinValue here means the date was never picked in the calendar.
                if (LeaveRequest.StartDate == DateTime.MinValue)
                {
                    await _dialogService.ShowAsync(GetErrorTitle(), GetStartDateError(), Strings.CTA_Ok, cancellationToken);
                    return;
                }

                if (LeaveRequest.EndDate == DateTime.MinValue)
                {
                    await _dialogService.ShowAsync(GetErrorTitle(), GetEndDateError(), Strings.CTA_Ok, cancellationToken);
                    return;
                }

                // If posting or reloading the balances throws, the catch below handles it and the
                // form stays open.
                await _leaveRequestsService.PostLeaveRequestAsync(LeaveRequest, cancellationToken);
                // The leave screen shows the balances passed to it, so they are passed again as the request left them.
                NavigationService.AddParameter("LeavesBalance", await _leaveRequestsService.GetLeavesBalanceAsync(cancellationToken));

                // Set in the shared navigation parameters before navigating, so it is in place
                // when Congratulations opens.
                NavigationServiceParameters.WizardFlow = "LeaveManagement";
                // Dismissing the form stops Back from returning to it; Congratulations opens in its place.
                await NavigateToAsync("Congratulations", NavigationLink.Dismiss);
            }
            catch (Exception e)
            {
                // Errors from posting, reloading or navigating go to the error handler rather than
                // out of the command.
                await ErrorHandler.HandleErrorAsync(e, cancellationToken);
            }
            finally
            {
                DecrementBusyCounter();
            }
        }

        private Task ExecuteSelectStartDateCommandAsync()
        {
            return TaskManager.ExecuteWithCancellationToken(ExecuteSelectStartDateCommandAsync);
        }

        private async Task ExecuteSelectStartDateCommandAsync(CancellationToken cancellationToken)
        {
            if (_leaveRequest == null)
            {
                _leaveRequest = new LeaveRequest();
            }

            // The calendar opens on the current start date, or on today when none is picked.
            var initialDate = LeaveRequest.StartDate;
            if (initialDate == DateTime.MinValue)
            {
                initialDate = DateTime.Now;
            }

            var newStartDate = await _platformService.ShowCalendarDialogAsync(initialDate, null);
            // A new start after the existing end clears the end, so the user must pick it again.
            // For example, with an end of the 10th, picking the 12th resets the end and Continue
            // turns off. Comparing by .Date lets a start on the same day as the end stand.
            if (_leaveRequest.EndDate != DateTime.MinValue)
            {
                if (newStartDate.Date > _leaveRequest.EndDate.Date)
                {
                    _leaveRequest.EndDate = DateTime.MinValue;
                    _leaveRequest.StartDate = newStartDate;
                }
                else
                {
                    _leaveRequest.StartDate = newStartDate;
                }
            }
            else
            {
                _leaveRequest.StartDate = newStartDate;
            }

            // Needed because only the field changed in place and the LeaveRequest setter did not
            // run.
            RaisePropertyChanged(nameof(LeaveRequest));
            SetCanContinue();
        }

        private Task ExecuteSelectEndDateCommandAsync()
        {
            return TaskManager.ExecuteWithCancellationToken(ExecuteSelectEndDateCommandAsync);
        }

        private async Task ExecuteSelectEndDateCommandAsync(CancellationToken cancellationToken)
        {
            if (_leaveRequest == null)
            {
                _leaveRequest = new LeaveRequest();
            }

            // The calendar opens on the current end date, else on the start date, else on today.
            var initialDate = LeaveRequest.EndDate;
            if (initialDate == DateTime.MinValue)
            {
                if (LeaveRequest.StartDate != DateTime.MinValue)
                {
                    initialDate = LeaveRequest.StartDate;
                }
                else
                {
                    initialDate = DateTime.Now;
                }
            }

            var newEndDate = await _platformService.ShowCalendarDialogAsync(initialDate, null);
            // An end before the start shows the end-date error and keeps the old end. For example,
            // with a start of the 12th, picking the 10th changes nothing. When no start is picked
            // it is MinValue, so any end passes.
            if (newEndDate.Date < LeaveRequest.StartDate.Date)
            {
                await _dialogService.ShowAsync(GetErrorTitle(), GetEndDateError(), Strings.CTA_Ok, cancellationToken);
            }
            else
            {
                LeaveRequest.EndDate = newEndDate;
            }
            RaisePropertyChanged(nameof(LeaveRequest));
            SetCanContinue();
        }

        private Task ExecuteSelectLeaveTypeCommandAsync(LeaveBalance leaveBalance)
        {
            // Also runs once from StartAsync with the first balance, so this event is logged on
            // every open of the form.
            EventTracker?.Log("hr_leaverequest_request_type");
            SelectedLeaveBalance = leaveBalance;

            if (_leaveRequest == null)
            {
                _leaveRequest = new LeaveRequest();
            }
            // Falls back to -1 when the balance or its type is null.
            _leaveRequest.TypeId = leaveBalance?.LeaveType?.Id ?? -1;
            RaisePropertyChanged(nameof(LeaveRequest));
            return Task.CompletedTask;
        }

        private string GetStartDateError() => LocalizationHelpers.GetString("LeaveRequests_StartDateError");
        private string GetEndDateError() => LocalizationHelpers.GetString("LeaveRequests_EndDateError");
        private string GetErrorTitle() => LocalizationHelpers.GetString("LeaveRequests_Error");

        private void SetCanContinue()
        {
            // Continue needs a request, a selected type and both dates picked, with start at or
            // before end. For example, a start and end both on the 5th allow it, and an end still
            // at MinValue does not.
            var canContinue = LeaveRequest != null && SelectedLeaveBalance != null;

            if (canContinue)
            {
                var hasStartDate = LeaveRequest.StartDate != DateTime.MinValue;
                var hasEndDate = LeaveRequest.EndDate != DateTime.MinValue;

                canContinue = hasStartDate && hasEndDate && LeaveRequest.StartDate <= LeaveRequest.EndDate;
            }

            CanContinue = canContinue;
        }
    }
}
