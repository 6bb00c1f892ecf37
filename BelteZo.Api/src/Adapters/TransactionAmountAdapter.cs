/*
 * Converts money amounts in both directions. One Adapt overload copies Currency and Amount from
 * DTO to model, and the other copies them from model back to DTO.
 */
using BelteZo.Api.Base;
using BelteZo.Api.Dtos;
using BelteZo.Models.Api;

namespace BelteZo.Api.Adapters
{
    public class TransactionAmountAdapter: AdapterBase<TransactionAmountDto, TransactionAmount>
    {
        public override TransactionAmount Adapt(TransactionAmountDto dto)
        {
            if (dto == null)
            {
                return null;
            }

            return new TransactionAmount
            {
                Currency = dto.Currency,
                Amount = dto.Amount
            };
        }

        /// <summary>
        /// This is the inverse overload. Each direction returns null for null input, so a null
        /// amount stays null through a round trip.
        /// </summary>
        public override TransactionAmountDto Adapt(TransactionAmount model)
        {
            if (model == null)
            {
                return null;
            }

            return new TransactionAmountDto
            {
                Amount = model.Amount,
                Currency = model.Currency
            };
        }
    }
}
