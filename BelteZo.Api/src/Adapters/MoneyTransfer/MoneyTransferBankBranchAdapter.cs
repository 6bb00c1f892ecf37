/*
 * Maps MoneyTransferBankBranchDto onto MoneyTransferBankBranch by copying Id, Name, Address and
 * Code one to one.
 */
using BelteZo.Api.Dtos.MoneyTransfer;
using BelteZo.Api.Base;
using BelteZo.Models.MoneyTransfer.MoneyTransferBankSearch;

namespace BelteZo.Api.Adapters.MoneyTransfer
{
    public class MoneyTransferBankBranchAdapter : AdapterBase<MoneyTransferBankBranchDto, MoneyTransferBankBranch>
    {
        public override MoneyTransferBankBranch Adapt(MoneyTransferBankBranchDto dto)
        {
            // A null DTO returns null, so an absent branch also stays absent on the model side.
            if (dto == null)
            {
                return null;
            }

            BelteZo.Models.MoneyTransfer.MoneyTransferBankSearch.MoneyTransferBankBranch model = new BelteZo.Models.MoneyTransfer.MoneyTransferBankSearch.MoneyTransferBankBranch();
            model.Id = dto.Id;
            model.Name = dto.Name;
            model.Address = dto.Address;
            model.Code = dto.Code;

            return model;
        }
    }
}
