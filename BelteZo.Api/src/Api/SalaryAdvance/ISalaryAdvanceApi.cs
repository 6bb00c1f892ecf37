/*
 * Covers salary advance steps: eligibility, criteria by nationality, the fee for an amount,
 * submitting the request, labour card lookup and active status by citizen id. Each step is an
 * awaitable, cancellable call.
 */
using System.Threading;
using System.Threading.Tasks;
using BelteZo.Api.Dtos;
using BelteZo.Api.Dtos.SalaryAdvance;

namespace BelteZo.Api.Api.SalaryAdvance
{
    public interface ISalaryAdvanceApi
    {
        Task<SalaryAdvanceEligibilityResponseDto> GetUserSalaryAdvanceEligibilityAsync(SalaryAdvanceEligibilityRequestDto request, CancellationToken cancellationToken);

        Task<SalaryAdvanceCriteriaDto> GetSalaryAdvanceCriteriaAsync(string nationality, CancellationToken cancellationToken);

        /// <summary>
        /// The amount is an int, so fee quotes are for whole amounts only.
        /// </summary>
        Task<SalaryAdvanceFeeDto> GetSalaryAdvanceFeeAsync(int amount, CancellationToken cancellationToken);

        Task<SalaryAdvanceResponseBaseDto> PostSalaryAdvanceRequestAsync(PostSalaryAdvanceRequestDto offerLoanRequest, CancellationToken cancellationToken);

        Task<LabourCardDto> GetLabourCardDetailsAsync(string labourCardId, CancellationToken cancellationToken);
        Task<SalaryAdvanceActiveStatusDto> GetSalaryAdvanceStatusAsync(string citizenId, CancellationToken cancellationToken);
    }
}
