/*
 * Maps one fee margin entry, a RangeFrom to RangeTo band with its Fee and IsActive flag, from the
 * DTO to the FeeMarginDetails model unchanged.
 */
using BelteZo.Api.Base;
using BelteZo.Api.Dtos.SalaryAdvance;
using BelteZo.Models.SalaryAdvance;

namespace BelteZo.Api.Adapters.SalaryAdvance
{
    public class FeeMarginAdapter : AdapterBase<FeeMarginDetailsDto, FeeMarginDetails>
    {
        public override FeeMarginDetails Adapt(FeeMarginDetailsDto dto)
        {
            if (dto == null)
            {
                return null;
            }

            // The bounds are copied as given, and no ordering check between RangeFrom and RangeTo
            // is made here.
            return new FeeMarginDetails
            {
                RangeFrom = dto.RangeFrom,
                RangeTo = dto.RangeTo,
                Fee = dto.Fee,
                IsActive = dto.IsActive
            };
        }
    }
}
