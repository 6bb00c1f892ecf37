/*
 * Contract for salary advance that matches the EWA one except in two signatures:
 * GetSalaryAdvanceFeeAsync takes only the amount, and PostSalaryAdvanceRequestAsync takes
 * corporateId as a long rather than a string.
 */
using BelteZo.Models;
using BelteZo.Models.SalaryAdvance;
using System.Threading;
using System.Threading.Tasks;

namespace BelteZo.Api.Api.SalaryAdvance
{
    public interface ISalaryAdvanceService
    {
        Task<SalaryAdvanceEligibilityResponse> GetUserSalaryAdvanceEligibilityAsync(SalaryAdvanceEligibilityRequest request, CancellationToken cancellationToken);
        Task<SalaryAdvanceCriteria> GetSalaryAdvanceCriteriaAsync(string nationality, CancellationToken cancellationToken);
        Task<SalaryAdvanceFee> GetSalaryAdvanceFeeAsync(int amount, CancellationToken cancellationToken);
        Task<SalaryAdvanceResponseBase> PostSalaryAdvanceRequestAsync(string citizenId, long corporateId, decimal eligibileAmount, decimal amount, decimal fee, CancellationToken cancellationToken);
        /// <summary>
        /// GetLabourCardDetailsAsync is the only member here without a CancellationToken, so
        /// callers can't cancel it.
        /// </summary>
        Task<LabourCard> GetLabourCardDetailsAsync(string labourCardId);
        Task<bool> IsSalaryAdvanceActiveAsync(string citizenId, CancellationToken cancellationToken);
    }
}
