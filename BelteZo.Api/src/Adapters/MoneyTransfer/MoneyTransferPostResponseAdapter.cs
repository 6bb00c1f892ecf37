/*
 * Maps a post response DTO onto MoneyTransferPostResponse by copying IsSuccessful and Reason and
 * running the contained transaction through MoneyTransferAdapter.
 */
using BelteZo.Api.Dtos.MoneyTransfer;
using BelteZo.Api.Base;
using BelteZo.Models.MoneyTransfer;

namespace BelteZo.Api.Adapters.MoneyTransfer
{
    public class MoneyTransferPostResponseAdapter : AdapterBase<MoneyTransferPostResponseDto, BelteZo.Models.MoneyTransfer.MoneyTransferPostResponse>
    {
        public override BelteZo.Models.MoneyTransfer.MoneyTransferPostResponse Adapt(MoneyTransferPostResponseDto dto)
        {
            if (dto == null)
            {
                return null;
            }

            BelteZo.Models.MoneyTransfer.MoneyTransferPostResponse model = new MoneyTransferPostResponse();

            model.IsSuccessful = dto.IsSuccessful;
            // Because the transaction goes through MoneyTransferAdapter, a "COMPLETED" status
            // inside a post response also becomes "SUCCESSFUL".
            model.MoneyTransferTransaction = new MoneyTransferAdapter().Adapt(dto.MoneyTransferTransaction);
            model.Reason = dto.Reason;

            return model;
        }
    }
}
