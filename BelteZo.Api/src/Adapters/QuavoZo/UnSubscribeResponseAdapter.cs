/*
 * Builds UnSubscribeResponseQuavoZo by copying Successful and Error and mapping Data through
 * UnSubscribeDataDtoAdapter. A null response DTO gives null before any member is read.
 */
using BelteZo.Api.Base;
using BelteZo.Api.Dtos.QuavoZo;
using BelteZo.Models.QuavoZo;

namespace BelteZo.Api.Adapters.QuavoZo
{
    public class UnSubscribeResponseAdapter : AdapterBase<UnSubscribeQuavoZoResponseDto, UnSubscribeResponseQuavoZo>
    {
        public override UnSubscribeResponseQuavoZo Adapt(UnSubscribeQuavoZoResponseDto dto)
        {
            if (dto == null)
                return null;

            return new UnSubscribeResponseQuavoZo
            {
                Successful = dto.Successful,
                Error = dto.Error,
                Data = new UnSubscribeDataDtoAdapter().Adapt(dto.Data)
            };
        }
    }
}
