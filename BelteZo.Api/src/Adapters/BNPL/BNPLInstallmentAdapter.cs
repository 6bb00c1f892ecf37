/*
 * Builds a BNPLInstallment from its DTO. The description is copied and the installment amount is
 * converted by TransactionAmountAdapter.
 */
using BelteZo.Api.Base;
using BelteZo.Api.Dtos.BNPL;
using BelteZo.Models.BNPL;

namespace BelteZo.Api.Adapters.BNPL
{
    public class BNPLInstallmentAdapter : AdapterBase<BNPLInstallmentDto, BNPLInstallment>
    {
        public override BNPLInstallment Adapt(BNPLInstallmentDto dto)
        {
            if (dto == null)
            {
                return null;
            }

            // The DTO member is named Installment and the model member is InstallmentAmount. The
            // value goes through the transaction adapter rather than being assigned directly.
            var transactionAdapter = new TransactionAmountAdapter();

            return new BNPLInstallment
            {
                Description = dto.Description,
                InstallmentAmount = transactionAdapter.Adapt(dto.Installment)
            };
        }
    }
}
