/*
 * Contract for the EWA feature: eligibility checks, per-nationality criteria, a fee lookup for an
 * amount and corporate, posting a request with eligible amount, amount and fee, an active-request
 * check by citizen ID, and a labour card lookup.
 */
using BelteZo.Models;
using BelteZo.Models.EWA;
using System.Threading;
using System.Threading.Tasks;

namespace BelteZo.Api.Api.EWA
{
    public interface IEWAService
    {
        Task<EWAEligibilityResponse> GetUserEWAEligibilityAsync(EWAEligibilityRequest request, CancellationToken cancellationToken);
        Task<EWACriteria> GetEWACriteriaAsync(string nationality, CancellationToken cancellationToken);
        Task<EWAFee> GetEWAFeeAsync(int amount, string corporateId, CancellationToken cancellationToken);
        Task<EWAResponseBase> PostEWARequestAsync(string citizenId, string corporateId, decimal eligibileAmount, decimal amount, decimal fee, CancellationToken cancellationToken);
        Task<bool> IsEWAActiveAsync(string citizenId, CancellationToken cancellationToken);
        Task<LabourCard> GetLabourCardDetailsAsync(string labourCardId);
    }
}
