/*
 * Builds the SalaryAdvanceCriteria model from its DTO. It copies the response code, description
 * and receipt link, renames AudioLink to AudioInstructionsUrl, and copies the criteria strings
 * into a new list.
 */
using System.Collections.Generic;
using BelteZo.Api.Base;
using BelteZo.Api.Dtos.SalaryAdvance;
using BelteZo.Models.SalaryAdvance;

namespace BelteZo.Api.Adapters.SalaryAdvance
{
    public class SalaryAdvanceCriteriaAdapter : AdapterBase<SalaryAdvanceCriteria, SalaryAdvanceCriteriaDto>
    {
        public override SalaryAdvanceCriteria Adapt(SalaryAdvanceCriteriaDto dto)
        {
            if (dto == null)
            {
                return null;
            }

            // Criteria stays null when the DTO has none. Otherwise it is a separate List<string>,
            // so adding to or removing from the model's list leaves dto.Criteria as it was.
            return new SalaryAdvanceCriteria()
            {
                ResponseCode = dto.ResponseCode,
                ResponseDescription = dto.ResponseDescription,
                ReceiptUrl = dto.ReceiptUrl,
                AudioInstructionsUrl = dto.AudioLink,
                Criteria = dto.Criteria == null
                    ? null
                    : new List<string>(dto.Criteria)
            };
        }
    }
}
