/*
 * Unwraps the lucky draw winner envelope: Error and Successful are copied, and the payload goes
 * through LuckyDrawWinnerResponseAdapter.
 */
using BelteZo.Api.Base;
using BelteZo.Api.Dtos.QuavoZo;
using BelteZoModel = BelteZo.Models.QuavoZo.LuckyDrawWinnerQuavoZo;

namespace BelteZo.Api.Adapters.QuavoZo;

public class LuckyDrawWinnerDataAdapter: AdapterBase<LuckyDrawWinnerQuavoZoDto, BelteZoModel>
{
    public override BelteZoModel? Adapt(LuckyDrawWinnerQuavoZoDto? dto)
    {
        if (dto is null)
        {
            return default;
        }

        var returnModel = new BelteZoModel();
        returnModel.Error = dto.Error;
        // The model spells this property in lowercase as data, unlike the DTO's Data, and a null
        // payload stays null.
        returnModel.data = new LuckyDrawWinnerResponseAdapter().Adapt(dto.Data);
        returnModel.Successful = dto.Successful;

        return returnModel;
    }
}
