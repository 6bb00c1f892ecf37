/*
 * Maps the shared salary advance response fields (response code, description and receipt link)
 * from the DTO to the SalaryAdvanceResponseBase model.
 */
using BelteZo.Api.Base;
using BelteZo.Api.Dtos.SalaryAdvance;
using BelteZo.Models.SalaryAdvance;

namespace BelteZo.Api.Adapters.SalaryAdvance
{
    public class SalaryAdvanceResponseBaseAdapter : AdapterBase<SalaryAdvanceResponseBase, SalaryAdvanceResponseBaseDto>
    {
        public override SalaryAdvanceResponseBase Adapt(SalaryAdvanceResponseBaseDto dto)
        {
            // Null input gives null, so callers that read ResponseCode must check the result
            // first.
            if (dto == null)
            {
                return null;
            }

            return new SalaryAdvanceResponseBase
            {
                ResponseCode = dto.ResponseCode,
                ResponseDescription = dto.ResponseDescription,
                ReceiptUrl = dto.ReceiptUrl,
            };
        }
    }
}
