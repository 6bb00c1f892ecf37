/*
 * Converts a BeneficarySummary model into its DTO by copying Label and Value. The opposite
 * direction is handled by BeneficiarySummaryResponseAdapter.
 */
using BelteZo.Api.Dtos;
using BelteZo.Api.Dtos.MoneyTransfer;
using BelteZo.Api.Base;
using BelteZo.Models.MoneyTransfer;
using BelteZo.Api.Dtos.MoneyTransfer.Beneficiaries;
using BelteZo.Api.Adapters.MoneyTransfer;

namespace BelteZo.Api.Adapters.MoneyTransfer
{
    public class BeneficiarySummaryRequestAdapter : AdapterBase<BeneficarySummary, BeneficarySummaryDto>
    {
        public override BeneficarySummaryDto Adapt(BeneficarySummary model)
        {
            // A null model gives back a null DTO rather than an empty one, so callers must be
            // ready for null.
            if (model == null)
            {
                return null;
            }

            BeneficarySummaryDto dto = new BeneficarySummaryDto();

            dto.Label = model.Label;
            dto.Value = model.Value;

            return dto;
        }
    }
}
