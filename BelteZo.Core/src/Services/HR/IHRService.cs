/*
 * HR self-service contract covering leave balances, paged leave requests, leave submission,
 * probation status, payslips and corporate subscription. Leave requests are fetched one page at a
 * time by pageSize and pageNumber, and a payslip link is looked up by numeric salary month and
 * year.
 */
using BelteZo.Models.HR;
using BelteZo.Models.HR.LeaveManagement;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace BelteZo.Core.Services.HR
{
    public interface IHRService
    {
        Task<IReadOnlyList<LeaveBalance>> GetLeavesBalanceAsync(CancellationToken cancellationToken);

        Task<IReadOnlyList<Leave>> GetLeaveRequestsAsync(int pageSize, int pageNumber, CancellationToken cancellationToken);

        Task PostLeaveRequestAsync(LeaveRequest request, CancellationToken cancellationToken);

        Task<ProbationStatus> GetProbationStatus(CancellationToken cancellationToken);

        Task<IReadOnlyList<Payslip>> GetPayslipsAsync(CancellationToken cancellationToken);

        Task<string> GetPayslipUrlAsync(int salaryMonth, int salaryYear, CancellationToken cancellationToken);

        Task<bool> GetIsCorporateSubscribedAsync(CancellationToken cancellationToken);
    }
}
