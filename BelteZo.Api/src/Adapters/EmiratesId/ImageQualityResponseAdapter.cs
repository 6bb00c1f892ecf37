/*
 * Converts an image quality response DTO into the model, keeping the FileName and the
 * IsGoodQuality verdict. A null DTO gives null output.
 */
using BelteZo.Api.Base;
using BelteZo.Api.Dtos.EID;
using BelteZoModel = BelteZo.Models.ImageQualityResponse;

namespace BelteZo.Api.Adapters.EmiratesId;

public class ImageQualityResponseAdapter: AdapterBase<ImageQualityResponseDto, BelteZoModel>
{
    public override BelteZoModel? Adapt(ImageQualityResponseDto? dto)
    {
        if (dto is null)
        {
            return default;
        }

        return new BelteZoModel() { FileName = dto.FileName, IsGoodQuality = dto.IsGoodQuality };
    }
}
