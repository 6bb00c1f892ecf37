/*
 * Maps MoneyTransferReasonDto onto MoneyTransferReason by copying Id and the Reason text.
 */
using BelteZo.Api.Dtos.MoneyTransfer;
using BelteZo.Api.Base;
using BelteZo.Models.MoneyTransfer;

namespace BelteZo.Api.Adapters.MoneyTransfer
{
    public class MoneyTransferReasonAdapter : AdapterBase<MoneyTransferReasonDto, BelteZo.Models.MoneyTransfer.MoneyTransferReason>
    {
        public override BelteZo.Models.MoneyTransfer.MoneyTransferReason Adapt(MoneyTransferReasonDto dto)
        {
            // A null DTO returns null, so a missing reason is not replaced by an empty one.
            if (dto == null)
            {
                return null;
            }

            BelteZo.Models.MoneyTransfer.MoneyTransferReason model = new MoneyTransferReason();
            model.Id = dto.Id;
            model.Reason = dto.Reason;

            return model;
        }
    }
}
