/*
 * Builds the history request DTO from the model by copying page number, page size, transfer method
 * and user id. There are no defaults or range checks, so paging values reach the DTO exactly as
 * given.
 */
using BelteZo.Api.Dtos.MoneyTransfer;
using BelteZo.Api.Base;
using BelteZo.Models;

namespace BelteZo.Api.Adapters.MoneyTransfer
{
    public class MoneyTransferGetHistoryRequestAdapter : AdapterBase<BelteZo.Models.MoneyTransferGetHistoryRequest, MoneyTransferGetHistoryRequestDto>
    {
        public override MoneyTransferGetHistoryRequestDto Adapt(BelteZo.Models.MoneyTransferGetHistoryRequest model)
        {
            // A null model yields null rather than a request with default paging.
            if (model == null)
            {
                return null;
            }
            MoneyTransferGetHistoryRequestDto dto = new MoneyTransferGetHistoryRequestDto();

            dto.PageNumber = model.PageNumber;
            dto.PageSize = model.PageSize;
            dto.TransferMethod = model.TransferMethod;
            dto.UserId = model.UserId;


            return dto;
        }
    }
}
