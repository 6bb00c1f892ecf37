/*
 * Builds the image quality check request DTO from the model, copying the document name, document
 * type and Base64 image text unchanged. A null model gives a null DTO.
 */
using BelteZo.Api.Base;
using BelteZo.Api.Dtos.EID;
using BelteZoModel = BelteZo.Models.ImageQualityRequest;

namespace BelteZo.Api.Adapters.EmiratesId;

public class ImageQualityRequestAdapter: AdapterBase<BelteZoModel, ImageQualityRequestDto>
{
    public override ImageQualityRequestDto? Adapt(BelteZoModel? model)
    {
        if (model is null)
        {
            return default;
        }

        return new ImageQualityRequestDto
               {
                   DocumentName = model.DocumentName, DocumentType = model.DocumentType, ImageBase64 = model.ImageBase64,
               };
    }
}
