 /*
  * Internal adapter that copies PreviousSubscriptions from an unsubscribe data DTO into
  * UnSubscribeData. UnSubscribeResponseAdapter uses it for Data.
  */
 using BelteZo.Api.Base;
using BelteZo.Api.Dtos.QuavoZo;
using BelteZo.Models.QuavoZo;


namespace BelteZo.Api.Adapters.QuavoZo
{
    class UnSubscribeDataDtoAdapter : AdapterBase<UnSubscribeDataDto, UnSubscribeData>
    {
        public override UnSubscribeData Adapt(UnSubscribeDataDto dto)
        {
            if (dto == null)
                return null;

            return new UnSubscribeData
            {
                PreviousSubscriptions=dto.PreviousSubscriptions
            };
        }
    }
}
