/*
 * Fetches and posts HR data (leave balances, leave requests, corporate subscription status,
 * payslips and probation status) through the injected IHRApi. Each read awaits the API, then hands
 * the returned DTO to a newly created adapter that converts it into the app's model type. The one
 * write goes the other way: it adapts the model to a DTO before posting. The service keeps no
 * state beyond the API reference, so calls can be made in any order. Two private static methods
 * build fixed in-memory sample data of the same model types.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using BelteZo.Api.Adapters;
using BelteZo.Api.Adapters.HR;
using BelteZo.Api.Adapters.HR.LeaveManagement;
using BelteZo.Api.Api.HR;
using BelteZo.Api.Dtos.HR.LeaveManagement;
using BelteZo.Models.HR;
using BelteZo.Models.HR.LeaveManagement;

namespace BelteZo.Core.Services.HR
{
    public class HRService : IHRService
    {
        /// <summary>
        /// Set once in the constructor; every public method delegates its network work to it.
        /// </summary>
        private readonly IHRApi _hrApi;

        public HRService(IHRApi hrApi)
        {
            _hrApi = hrApi;
        }

        public async Task<IReadOnlyList<LeaveBalance>> GetLeavesBalanceAsync(CancellationToken cancellationToken)
        {
            // As with every await in this class, ConfigureAwait(false) means the adapting below
            // may run on a thread-pool thread rather than on the caller's context.
            var balance = await _hrApi.GetLeavesBalanceAsync(cancellationToken).ConfigureAwait(false);

            var adapter = new LeaveBalanceAdapter();
            return adapter.Adapt(balance);
        }

        public async Task<IReadOnlyList<Leave>> GetLeaveRequestsAsync(int pageSize, int pageNumber, CancellationToken cancellationToken)
        {
            // Paging values go to the API unchanged and are not range-checked here, so zero or
            // negative values reach the API as given.
            var leaves = await _hrApi.GetLeaveRequestsAsync(pageSize, pageNumber, cancellationToken).ConfigureAwait(false);

            var adapter = new LeaveAdapter();
            return adapter.Adapt(leaves);
        }

        public async Task PostLeaveRequestAsync(LeaveRequest request, CancellationToken cancellationToken)
        {
            // The request is converted before the API call, so if the adapter throws, nothing is
            // sent.
            var requestDto = new LeaveRequestAdapter().Adapt(request);

            await _hrApi.PostLeaveRequestAsync(requestDto, cancellationToken).ConfigureAwait(false);
        }

        public async Task<bool> GetIsCorporateSubscribedAsync(CancellationToken cancellationToken)
        {
            // Returned as is; unlike the list calls, no adapter is involved.
            return await _hrApi.GetIsCorporateSubscribedAsync(cancellationToken).ConfigureAwait(false);
        }

        public async Task<string> GetPayslipUrlAsync(int salaryMonth, int salaryYear, CancellationToken cancellationToken)
        {
            // Month and year are passed straight through, and the API's URL string is returned
            // unchanged.
            return await _hrApi.GetPayslipUrlAsync(salaryMonth, salaryYear, cancellationToken).ConfigureAwait(false);
        }

        public async Task<IReadOnlyList<Payslip>> GetPayslipsAsync(CancellationToken cancellationToken)
        {
            var payslipsDto = await _hrApi.GetPayslipsAsync(cancellationToken).ConfigureAwait(false);

            var payslipAdapter = new PayslipsAdapter();

            return payslipAdapter.Adapt(payslipsDto);
        }

        #region Helper
        #region Mocks

        /// <summary>
        /// Fixed sample: annual leave with balance 10 and type Id 1, and sick leave with balance 25
        /// and type Id 0.
        /// </summary>
        private static IReadOnlyList<LeaveBalance> GetMockBalance()
        {
            return new List<LeaveBalance>
            {
                new LeaveBalance
                {
                    Balance = 10,
                    LeaveType = new LeaveType
                    {
                        Name = LeaveTypes.Annual,
                        Id = 1
                    }
                },
                new LeaveBalance
                {
                    Balance = 25,
                    LeaveType = new LeaveType
                    {
                        Name = LeaveTypes.Sick,
                        Id =0
                    }
                }
            };
        }

        private static IReadOnlyList<Leave> GetMockLeaves()
        {
            return new List<Leave>
            {
                new Leave
                {
                    // This first entry sets no Duration, so it keeps that property's default; the
                    // other two carry 10 and 13.
                    TypeName = "Sick Leave",
                    Status = "Approved",
                    StartDate = "09/20/2021",
                    EndDate = "09/30/2021",
                },
                new Leave
                {
                    TypeName = "Annual Leave",
                    Status = "Pending",
                    StartDate = "09/20/2021",
                    EndDate = "09/30/2021",
                    Duration = 10,
                },
                new Leave
                {
                    TypeName = "Annual Leave",
                    Status = "Rejected",
                    StartDate = "08/15/2021",
                    EndDate = "08/28/2021",
                    Duration = 13,
                },
            };
        }
        #endregion
        /// <summary>
        /// Sits inside the Helper region but is public, and follows the same fetch-then-adapt
        /// pattern as the other reads.
        /// </summary>
        public async Task<ProbationStatus> GetProbationStatus(CancellationToken cancellationToken)
        {
            var probationStatusDto = await _hrApi.GetProbationStatus(cancellationToken).ConfigureAwait(false);
            var probationStatusAdapter = new ProbationStatusAdapter();
            return probationStatusAdapter.Adapt(probationStatusDto);
        }
        #endregion
    }
}
