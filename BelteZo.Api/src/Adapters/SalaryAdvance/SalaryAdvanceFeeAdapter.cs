/*
 * Copies the response code, description and Fee from a SalaryAdvanceFeeDto into the
 * SalaryAdvanceFee model.
 */
using BelteZo.Api.Base;
using BelteZo.Api.Dtos.SalaryAdvance;
using BelteZo.Models.SalaryAdvance;

namespace BelteZo.Api.Adapters.SalaryAdvance
{
    public class SalaryAdvanceFeeAdapter : AdapterBase<SalaryAdvanceFee, SalaryAdvanceFeeDto>
    {
        public override SalaryAdvanceFee Adapt(SalaryAdvanceFeeDto dto)
        {
            if (dto == null)
            {
                return null;
            }

            // Fee is copied as it stands, with no rounding or currency handling here.
            return new SalaryAdvanceFee
            {
                ResponseCode = dto.ResponseCode,
                ResponseDescription = dto.ResponseDescription,
                Fee = dto.Fee
            };
        }
    }
}
