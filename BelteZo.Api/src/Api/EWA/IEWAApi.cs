/*
 * Declares the EWA calls. They check a user's eligibility, read criteria for a nationality, price
 * a fee, submit a request, read the active status for a citizen id and look up labour card
 * details.
 */
using BelteZo.Api.Base;
using BelteZo.Api.Dtos;
using BelteZo.Api.Dtos.EWA;
using System.Threading;
using System.Threading.Tasks;

namespace BelteZo.Api.Api.EWA
{
    public interface IEWAApi
    {
        Task<EWAEligibilityResponseDto> GetUserEWAEligibilityAsync(
                EWAEligibilityRequestDto request,
                 CancellationToken cancellationToken);

        Task<EWACriteriaDto> GetEWACriteriaAsync(string nationality, CancellationToken cancellationToken);

        /// <summary>
        /// The amount is an int, so only whole amounts can be priced, and the fee also depends on
        /// corporateId.
        /// </summary>
        Task<EWAFeeDto> GetEWAFeeAsync(int amount, string corporateId, CancellationToken cancellationToken);

        Task<EWAResponseBaseDto> PostEWARequestAsync(PostEWARequestDto offerLoanRequest, CancellationToken cancellationToken);

        Task<EWAActiveStatusDto> GetEWAStatusAsync(string citizenId, CancellationToken cancellationToken);

        Task<LabourCardDto> GetLabourCardDetailsAsync(string labourCardId, CancellationToken cancellationToken);
    }
}
