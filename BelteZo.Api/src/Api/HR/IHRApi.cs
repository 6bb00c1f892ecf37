/*
 * Declares HR calls for leave balances, paged leave requests, submitting a leave request,
 * probation status, payslips and payslip links, and whether the corporate is subscribed.
 */
using BelteZo.Api.Base;
using BelteZo.Api.Dtos;
using BelteZo.Api.Dtos.HR.LeaveManagement;
using BelteZo.Models.HR;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace BelteZo.Api.Api.HR
{
    public interface IHRApi
    {
        Task<IReadOnlyList<LeaveBalanceDto>> GetLeavesBalanceAsync(CancellationToken cancellationToken);

        /// <summary>
        /// pageSize and pageNumber are passed through as given, and this interface does not fix
        /// whether pages start at zero or one.
        /// </summary>
        Task<IReadOnlyList<LeaveDto>> GetLeaveRequestsAsync(int pageSize, int pageNumber, CancellationToken cancellationToken);

        Task PostLeaveRequestAsync(LeaveRequestDto request, CancellationToken cancellationToken);

        Task<ProbationStatusDto> GetProbationStatus(CancellationToken cancellationToken);

        Task<IReadOnlyList<PayslipDto>> GetPayslipsAsync(CancellationToken cancellationToken);

        /// <summary>
        /// A payslip link is requested by month and year as integers and comes back as a plain
        /// string.
        /// </summary>
        Task<string> GetPayslipUrlAsync(int salaryMonth, int salaryYear, CancellationToken cancellationToken);

        Task<bool> GetIsCorporateSubscribedAsync(CancellationToken cancellationToken);
    }
}
