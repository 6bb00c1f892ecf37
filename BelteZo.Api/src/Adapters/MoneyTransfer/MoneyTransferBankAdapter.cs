/*
 * Maps MoneyTransferBankDto onto the bank-search MoneyTransferBank model, copying Id, name, logo,
 * the branch requirement flag, the account number length rules and the popularity flag.
 */
using BelteZo.Api.Dtos.MoneyTransfer;
using BelteZo.Api.Base;
using BelteZo.Models.MoneyTransfer.BankSearch;
using BelteZo.Models.MoneyTransfer.MoneyTransferBankSearch;

namespace BelteZo.Api.Adapters.MoneyTransfer
{
    public class MoneyTransferBankAdapter : AdapterBase<MoneyTransferBankDto, MoneyTransferBank>
    {
        public override MoneyTransferBank Adapt(MoneyTransferBankDto dto)
        {
            if (dto == null)
            {
                return null;
            }

            // The full namespace fixes the constructed type to the one under
            // MoneyTransferBankSearch, because the BankSearch namespace is imported as well.
            BelteZo.Models.MoneyTransfer.MoneyTransferBankSearch.MoneyTransferBank model = new BelteZo.Models.MoneyTransfer.MoneyTransferBankSearch.MoneyTransferBank();
            model.Id = dto.Id;
            model.Name = dto.Name;
            model.LogoUrl = dto.LogoUrl;
            model.RequiresBranch = dto.RequiresBranch;
            model.AccountNumberLengthLimitType = dto.AccountNumberLengthLimitType;
            // AccountNumberLimits and AccountNumberLengthLimitType are passed through together, so
            // the model keeps the limits along with how they are meant.
            model.AccountNumberLimits = dto.AccountNumberLimits;
            model.IsPopular = dto.IsPopular;

            return model;
        }
    }
}
