/*
 * Maps a subscribe request model to the outgoing subscribe DTO by copying its type id.
 */
using BelteZo.Api.Base;
using BelteZo.Api.Dtos.QuavoZo;
using BelteZo.Models.QuavoZo;

namespace BelteZo.Api.Adapters.QuavoZo;

/// <summary>
/// Sends only the subscription type id.
/// </summary>
public class QuavoZoSubscribeRequestAdapter: AdapterBase<QuavoZoSubscribeRequest, QuavoZoSubscribeRequestDto>
{
    public override QuavoZoSubscribeRequestDto? Adapt(QuavoZoSubscribeRequest? model)
    {
        if (model is null)
        {
            // A null model gives a null DTO, not a DTO with a default type id.
            return default;
        }

        return new QuavoZoSubscribeRequestDto
               {
                   QuavoZoTypeId = model.QuavoZoTypeId,
               };
    }
}
