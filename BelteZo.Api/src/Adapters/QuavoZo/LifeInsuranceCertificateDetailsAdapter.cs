/*
 * Copies a certificate details envelope into the model by assigning Error, Data and Successful one
 * by one. Data is handed over as is instead of going through a nested adapter. A null DTO returns
 * null.
 */
using BelteZo.Api.Base;
using BelteZoModel = BelteZo.Models.QuavoZo.LifeInsuranceCertificateDetails;

namespace BelteZo.Api.Adapters.QuavoZo;

public class LifeInsuranceCertificateDetailsAdapter: AdapterBase<BelteZo.Api.Dtos.QuavoZo.LifeInsuranceCertificateDetailsDto, BelteZoModel>
{
    public override BelteZoModel? Adapt(BelteZo.Api.Dtos.QuavoZo.LifeInsuranceCertificateDetailsDto? dto)
    {
        if (dto is null)
        {
            return default;
        }

        var returnModel = new BelteZoModel();
        returnModel.Error = dto.Error;
        returnModel.Data = dto.Data;
        returnModel.Successful = dto.Successful;

        return returnModel;
    }
}
