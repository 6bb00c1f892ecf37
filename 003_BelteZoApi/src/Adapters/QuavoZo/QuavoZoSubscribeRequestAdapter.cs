using BelteZo.Api.Base;
using BelteZo.Api.Dtos.QuavoZo;
using BelteZo.Models.QuavoZo;

namespace BelteZo.Api.Adapters.QuavoZo;

/// <summary>
/// Sends only the subscription type id; the parameter named dto is the app model.
/// </summary>
public class QuavoZoSubscribeRequestAdapter: AdapterBase<QuavoZoSubscribeRequest, QuavoZoSubscribeRequestDto>
{
    public override QuavoZoSubscribeRequestDto? Adapt(QuavoZoSubscribeRequest? dto)
    {
        if (dto is null)
        {
            return default;
        }

        return new QuavoZoSubscribeRequestDto
               {
                   QuavoZoTypeId = dto.QuavoZoTypeId,
               };
    }
}
