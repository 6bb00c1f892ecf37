 /*
  * Maps the data part of a QuavoZo subscribe response, which carries only the IsRenewal flag, into
  * SubscribeQuavoZoData. SubscribeResponseAdapter uses it for Data.
  */
 using BelteZo.Api.Base;
using BelteZo.Api.Dtos.QuavoZo;
using BelteZo.Models.QuavoZo;

namespace BelteZo.Api.Adapters.QuavoZo
{
    public class SubscribeQuavoZoResponseAdapter : AdapterBase<SubscribeQuavoZoDataDto, SubscribeQuavoZoData>
    {
        public override SubscribeQuavoZoData Adapt(SubscribeQuavoZoDataDto dto)
        {
            if (dto == null)
                return null;

            return new SubscribeQuavoZoData
            {
                IsRenewal = dto.IsRenewal
            };
        }
    }
}
