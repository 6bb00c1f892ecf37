/*
 * Goes from model to DTO: turns a SalaryAdvanceEligibilityRequest into its DTO and carries only
 * CorporateId and CitizenId.
 */
using BelteZo.Api.Base;
using BelteZo.Api.Dtos.SalaryAdvance;
using BelteZo.Models.SalaryAdvance;

namespace BelteZo.Api.Adapters.SalaryAdvance
{
    public class SalaryAdvanceEligibilityRequestAdapter : AdapterBase<SalaryAdvanceEligibilityRequest, SalaryAdvanceEligibilityRequestDto> 
    {
        public override SalaryAdvanceEligibilityRequestDto Adapt(SalaryAdvanceEligibilityRequest model)
        {
            // A null model returns a null DTO instead of an empty request.
            if (model == null)
            {
                return null;
            }

            return new SalaryAdvanceEligibilityRequestDto()
            {
                CorporateId = model.CorporateId,
                CitizenId = model.CitizenId,
            };
        }
    }
}
