/*
 * Builds the outgoing card statement request DTO from the app model, so here the model is the
 * source and the DTO the result. It copies the application id, the date range and the email, and a
 * null model gives a null DTO.
 */
using BelteZo.Api.Base;
using BelteZo.Api.Dtos;
using BelteZo.Models.Api;
using BelteZoModel = BelteZo.Models.Api.CardStatementRequest;

namespace BelteZo.Api.Adapters.Card;

public class CardStatementRequestAdapter: AdapterBase<BelteZoModel, CardStatementRequestDto>
{
    public override CardStatementRequestDto? Adapt(BelteZoModel? model)
    {
        if (model is null)
        {
            return default;
        }

        return new CardStatementRequestDto
               {
                   ApplicationId = model.ApplicationId, EndDate = model.EndDate, StartDate = model.StartDate,
                   Email = model.Email,
               };
    }
}
