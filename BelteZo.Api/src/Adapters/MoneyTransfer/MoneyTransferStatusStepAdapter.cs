/*
 * Maps a status step DTO onto MoneyTransferStatusStep, copying Timestamp, Status, Message and the
 * IsCurrent and IsFuture flags. MoneyTransferDetailsAdapter uses it for the status steps.
 */
using BelteZo.Api.Dtos.MoneyTransfer;
using BelteZo.Api.Base;
using BelteZo.Models.MoneyTransfer;

namespace BelteZo.Api.Adapters.MoneyTransfer
{
    public class MoneyTransferStatusStepAdapter : AdapterBase<MoneyTransferStatusStepDto, MoneyTransferStatusStep>
    {
        public override MoneyTransferStatusStep Adapt(MoneyTransferStatusStepDto dto)
        {
            if (dto == null)
            {
                return null;
            }
            MoneyTransferStatusStep model = new MoneyTransferStatusStep();

            model.Timestamp = dto.Timestamp;
            // Status is copied as it is here. Unlike the two transfer adapters, this adapter does
            // not turn "COMPLETED" into "SUCCESSFUL".
            model.Status = dto.Status;
            model.Message = dto.Message;
            model.IsCurrent = dto.IsCurrent;
            model.IsFuture = dto.IsFuture;
            
            return model;
        }
    }
}
