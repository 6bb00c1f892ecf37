/*
 * Converts a salary advance eligibility DTO into the response model, copying scalar fields
 * directly and delegating the nested video and fee margin objects to their own adapters, each
 * created fresh per call.
 */
using BelteZo.Api.Adapters.ILOE;
using BelteZo.Api.Base;
using BelteZo.Api.Dtos.SalaryAdvance;
using BelteZo.Models.SalaryAdvance;

namespace BelteZo.Api.Adapters.SalaryAdvance
{
    /// <summary>
    /// Maps the eligibility result, renaming the minimum and maximum eligible amounts to loan
    /// limits and FirstTimeUser to IsFirstTimeUser.
    /// </summary>
    public class SalaryAdvanceEligibilityResponseAdapter : AdapterBase<SalaryAdvanceEligibilityResponse,SalaryAdvanceEligibilityResponseDto>
    {
        public override SalaryAdvanceEligibilityResponse Adapt(SalaryAdvanceEligibilityResponseDto dto)
        {
            // A null DTO yields a null model rather than an empty response, so callers must check
            // the result before reading fields.
            if (dto == null)
            {
                return null;
            }

            return new SalaryAdvanceEligibilityResponse()
            {
                ResponseCode = dto.ResponseCode,
                ResponseDescription = dto.ResponseDescription,
                IsFirstTimeUser = dto.FirstTimeUser,
                IsUserEligible = dto.IsUserEligible,
                MinLoanAmount = dto.MinimumEligibleAmount,
                MaxLoanAmount = dto.MaximumEligibleAmount,
                NextEligibleLoanMonth = dto.NextEligibleLoanMonth,
                Video = new ILOEVideoAdapter().Adapt(dto.Video),
                FeeMargin = new FeeMarginAdapter().Adapt(dto.FeeMargin),
                IsEligibleForEthicalLending = dto.IsEligibleForEthicalLending,
                EarnedSalaryDays = dto.EarnedSalaryDays,
                LimitReachedAmount = dto.LimitReachedAmount
            };
        }
    }
}
