/*
 * Converts the scan result DTO for an Emirates ID into the model field by field. It copies
 * identity details such as names, birth and expiry dates, gender, nationality and nationality
 * code, plus the document and card numbers.
 */
using BelteZo.Api.Base;
using BelteZo.Api.Dtos.EID;
using BelteZoModel = BelteZo.Models.ScanEmiratesIdResponse;

namespace BelteZo.Api.Adapters.EmiratesId;

public class ScanEmiratesIdResponseAdapter: AdapterBase<ScanEmiratesIdResponseDto, BelteZoModel>
{
    public override BelteZoModel? Adapt(ScanEmiratesIdResponseDto? dto)
    {
        if (dto is null)
        {
            return default;
        }

        // Outcome values such as IsExpired, IsValid, Eligibility, NameMatchPercentage with its
        // IsIdealNameMatchPercentage flag, and RedirectToPassportFlow pass through untouched. This
        // adapter computes none of them.
        return new BelteZoModel
               {
                   DocumentNumber = dto.DocumentNumber, CardNumber = dto.CardNumber, DateOfBirth = dto.DateOfBirth,
                   ExpiryDate = dto.ExpiryDate, FirstName = dto.FirstName, FullName = dto.FullName, Gender = dto.Gender,
                   IsExpired = dto.IsExpired, IsIdealNameMatchPercentage = dto.IsIdealNameMatchPercentage,
                   LastName = dto.LastName, NameMatchPercentage = dto.NameMatchPercentage,
                   Nationality = dto.Nationality, NationalityCode = dto.NationalityCode, Eligibility = dto.Eligibility,
                   IsValid = dto.IsValid, RedirectToPassportFlow = dto.RedirectToPassportFlow,
               };
    }
}
