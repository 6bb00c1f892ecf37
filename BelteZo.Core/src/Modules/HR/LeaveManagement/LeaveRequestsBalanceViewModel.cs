/*
 * Shows a leave balance list handed over by the previous screen and offers a command that opens
 * the new-request screen. StartAsync runs the base start first and then reads the list from the
 * navigation parameters, so the balance only appears once the opening screen has stored it under
 * that key. The command runs through the task manager, which supplies the cancellation token, then
 * logs a tracking event and opens the request form modally. Errors in either path go to the shared
 * error handler instead of propagating to the caller.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using BelteZo.Base.Utilities;
using BelteZo.Base.ViewModels;
using BelteZo.Base.ViewServices.Navigation;
using BelteZo.Core.Services.HR;
using BelteZo.Models.HR.LeaveManagement;
using BelteZo.Localization;
using BelteZo.Base.Commands;
using BelteZo.Base.ViewServices;

namespace BelteZo.Core.Modules.HR.LeaveManagement
{
    public class LeaveRequestsBalanceViewModel: ViewModelBase
    {
        private readonly IHRService _leaveRequestsService;
        private readonly IDialogService _dialogService;
        private IReadOnlyList<LeaveBalance> _leavesBalance;
        public IReadOnlyList<LeaveBalance> LeavesBalance
        {
            get => _leavesBalance;
            private set => Set(ref _leavesBalance, value);
        }

        public IAsyncCommand RequestLeaveAsyncCommand;

        public override string NavigationKey => "LeaveRequestsBalance";

        public LeaveRequestsBalanceViewModel(ITaskManagerFactory taskManagerFactory,
            INavigationService navigationService,
            IDialogService dialogService,
            IHRService leaveRequestsService) : base(taskManagerFactory, navigationService)
        {
            _leaveRequestsService = leaveRequestsService;
            _dialogService = dialogService;

            RequestLeaveAsyncCommand = Command.Async(ExecuteRequestLeaveCommandAsync);
        }

        protected override async Task StartAsync(CancellationToken cancellationToken)
        {
            await base.StartAsync(cancellationToken);

            try
            {
                // The value must have been stored as a List<LeaveBalance> under "LeavesBalance";
                // any exception while reading it goes to the catch below and leaves LeavesBalance
                // as it was.
                LeavesBalance = NavigationService.GetParameter<List<LeaveBalance>>("LeavesBalance");
            }
            catch (Exception ex)
            {
                await ErrorHandler.HandleErrorAsync(ex, cancellationToken);
            }
        }

        /// <summary>
        /// Parameterless overload bound to the command, so the task manager can hand a cancellation
        /// token to the overload below.
        /// </summary>
        async Task ExecuteRequestLeaveCommandAsync()
        {
            await TaskManager.ExecuteWithCancellationToken(ExecuteRequestLeaveCommandAsync);
        }

        async Task ExecuteRequestLeaveCommandAsync(CancellationToken cancellationToken)
        {
            try
            {
                EventTracker?.Log("hr_leaverequest_requestleave_mybalance");

                await NavigateToAsync("LeaveRequestsNewRequest", NavigationLink.Modal);
            }
            catch (Exception ex)
            {
                await ErrorHandler.HandleErrorAsync(ex, cancellationToken);
            }
        }
    }
}
