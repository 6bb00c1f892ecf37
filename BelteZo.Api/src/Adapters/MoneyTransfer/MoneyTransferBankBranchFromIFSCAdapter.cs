/*
 * Maps the branch lookup DTO onto MoneyTransferBankBranchFromIFSC. It gathers bank and branch
 * identity, two address lines, the bank logo and the account number length rules into one model.
 */
using BelteZo.Api.Dtos.MoneyTransfer;
using BelteZo.Api.Base;
using BelteZo.Models.MoneyTransfer;
using BelteZo.Models.MoneyTransfer.MoneyTransferBankSearch;

namespace BelteZo.Api.Adapters.MoneyTransfer
{
    public class MoneyTransferBankBranchFromIFSCAdapter : AdapterBase<MoneyTransferBankBranchFromIFSCDto, MoneyTransferBankBranchFromIFSC>
    {
        public override MoneyTransferBankBranchFromIFSC Adapt(MoneyTransferBankBranchFromIFSCDto dto)
        {
            if (dto == null)
            {
                return null;
            }

             MoneyTransferBankBranchFromIFSC model = new BelteZo.Models.MoneyTransfer.MoneyTransferBankBranchFromIFSC ();
            model.BankId = dto.BankId;
            model.BranchId = dto.BranchId;
            model.Address1 = dto.Address1;
            model.Address2 = dto.Address2;
            // The DTO's BankBranchCode and BankBranchName go into BranchCode and BranchName, while
            // every other field keeps its name. Renaming either side means checking these two
            // lines.
            model.BranchCode = dto.BankBranchCode;
            model.BranchName = dto.BankBranchName;
            model.BankCode = dto.BankCode;
            model.BankName = dto.BankName;
            model.AccountNumberLimits = dto.AccountNumberLimits;
            model.AccountNumberLengthLimitType = dto.AccountNumberLengthLimitType;
            model.BankLogoUrl = dto.BankLogoUrl;

            return model;
        }
    }
}
