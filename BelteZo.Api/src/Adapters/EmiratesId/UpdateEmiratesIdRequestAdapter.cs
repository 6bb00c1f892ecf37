/*
 * Builds the update request DTO for an Emirates ID from the model by copying each field one to
 * one. This covers the application and user ids, the scan and selfie file names, and the parsed
 * identity details. It also covers the face and name match results with their ideal flags, the
 * face match service reference, the document number and the identification type.
 */
using BelteZo.Api.Base;
using BelteZo.Api.Dtos.EID;
using BelteZoModel = BelteZo.Models.EmiratesId.UpdateEmiratesIdRequest;

namespace BelteZo.Api.Adapters.EmiratesId;

/// <summary>
/// The generic arguments list the DTO first and the model second, the reverse of the other
/// EmiratesId request adapters, while Adapt still maps model to DTO.
/// </summary>
public class UpdateEmiratesIdRequestAdapter: AdapterBase<UpdateEmiratesIdRequestDto, BelteZoModel>
{
    /// <summary>
    /// A null model returns null. Property names match on both sides, but a field added to the
    /// model only reaches the DTO once a matching assignment is added to the initializer below.
    /// </summary>
    public override UpdateEmiratesIdRequestDto? Adapt(BelteZoModel? model)
    {
        if (model is null)
        {
            return default;
        }

        return new UpdateEmiratesIdRequestDto
               {
           ApplicationId = model.ApplicationId,
           BackScanFileName = model.BackScanFileName,
           CardNumber = model.CardNumber,
           DateOfBirth = model.DateOfBirth,
           ExpiryDate = model.ExpiryDate,
           FaceMatchPercentage = model.FaceMatchPercentage,
           FirstName = model.FirstName,
           FrontScanFileName = model.FrontScanFileName,
           FullName = model.FullName,
           Gender = model.Gender,
           IsIdealFaceMatchPercentage = model.IsIdealFaceMatchPercentage,
           IsIdealNameMatchPercentage = model.IsIdealNameMatchPercentage,
           LastName = model.LastName,
           NameMatchPercentage = model.NameMatchPercentage,
           Nationality = model.Nationality,
           NationalityCode = model.NationalityCode,
           SelfieFileName = model.SelfieFileName,
           FaceMatchServiceReference = model.FaceMatchServiceReference,
           UserId = model.UserId,
           DocumentNumber = model.DocumentNumber,
           IdentificationType = model.IdentificationType,
               };
    }
}
