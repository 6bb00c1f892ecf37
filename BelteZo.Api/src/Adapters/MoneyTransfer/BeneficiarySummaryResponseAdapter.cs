/*
 * Turns a BeneficarySummaryDto back into a BeneficarySummary model by copying Label and Value.
 * MoneyTransferValidateBeneficiaryDetailsResponseAdapter uses it for the review screen summary.
 */
using BelteZo.Api.Dtos;
using BelteZo.Api.Dtos.MoneyTransfer;
using BelteZo.Api.Base;
using BelteZo.Models.MoneyTransfer;
using BelteZo.Api.Dtos.MoneyTransfer.Beneficiaries;
using BelteZo.Api.Adapters.MoneyTransfer;

namespace BelteZo.Api.Adapters.MoneyTransfer
{
    public class BeneficiarySummaryResponseAdapter : AdapterBase<BeneficarySummaryDto, BeneficarySummary>
    {
        public override BeneficarySummary Adapt(BeneficarySummaryDto dto)
        {
            // A null input returns null, so a missing summary stays null on the parent model.
            if(dto == null)
            {
                return null;
            }

            BeneficarySummary model = new BeneficarySummary();
            model.Label = dto.Label;
            model.Value = dto.Value;

            return model;
        }
    }
}
