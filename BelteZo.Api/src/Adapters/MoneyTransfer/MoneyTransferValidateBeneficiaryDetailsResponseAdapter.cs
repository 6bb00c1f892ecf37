/*
 * Maps the review screen DTO onto ReviewScreenDetails by copying Successful and converting Error
 * and BeneficarySummary with ValidateBeneficiaryErrorAdapter and
 * BeneficiarySummaryResponseAdapter.
 */
using BelteZo.Api.Dtos.MoneyTransfer;
using BelteZo.Api.Base;
using BelteZo.Models.MoneyTransfer;

namespace BelteZo.Api.Adapters.MoneyTransfer
{
    public class MoneyTransferValidateBeneficiaryDetailsResponseAdapter : AdapterBase<ReviewScreenDto, ReviewScreenDetails>
    {
        public override ReviewScreenDetails Adapt(ReviewScreenDto dto)
        {
            if (dto == null)
            {
                return null;
            }
            ReviewScreenDetails model = new ReviewScreenDetails();

            model.Successful = dto.Successful;
            model.Error = new ValidateBeneficiaryErrorAdapter().Adapt(dto.Error);
            // A null BeneficarySummary stays null, because BeneficiarySummaryResponseAdapter
            // returns null for null.
            model.BeneficarySummary = new BeneficiarySummaryResponseAdapter().Adapt(dto.BeneficarySummary);            
            
            return model;
        }
    }
}
