/*
 * Builds SubscribeResponseQuavoZo from its DTO. It copies Successful, renames ErrorMessage to
 * Error, and maps Data through SubscribeQuavoZoResponseAdapter, whose name does not match the data
 * type it handles.
 */
using BelteZo.Api.Base;
using BelteZo.Api.Dtos.QuavoZo;
using BelteZo.Models.QuavoZo;

namespace BelteZo.Api.Adapters.QuavoZo
{
    public class SubscribeResponseAdapter : AdapterBase<SubscribeQuavoZoResponseDto, SubscribeResponseQuavoZo>
    {
        public override SubscribeResponseQuavoZo Adapt(SubscribeQuavoZoResponseDto dto)
        {
            if (dto == null)
                return null;

            return new SubscribeResponseQuavoZo
            {
                Successful = dto.Successful,
                Error = dto.ErrorMessage,
                Data = new SubscribeQuavoZoResponseAdapter().Adapt(dto.Data),
            };
        }
    }
}
