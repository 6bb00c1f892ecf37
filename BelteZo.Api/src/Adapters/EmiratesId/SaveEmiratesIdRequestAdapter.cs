/*
 * Builds the save request DTO for an Emirates ID from the model. It copies the front scan, back
 * scan and selfie file names along with the document type, and a null model gives a null DTO.
 */
using BelteZo.Api.Base;
using BelteZo.Api.Dtos.EID;
using BelteZoModel = BelteZo.Models.SaveEmiratesIdRequest;

namespace BelteZo.Api.Adapters.EmiratesId;

public class SaveEmiratesIdRequestAdapter: AdapterBase<BelteZoModel, SaveEmiratesIdRequestDto>
{
    public override SaveEmiratesIdRequestDto? Adapt(BelteZoModel? model)
    {
        if (model is null)
        {
            return default;
        }

        return new SaveEmiratesIdRequestDto
               {
                   BackScanFileName = model.BackScanFileName, FrontScanFileName = model.FrontScanFileName,
                   SelfieFileName = model.SelfieFileName, DocumentType = model.DocumentType,
               };
    }
}
