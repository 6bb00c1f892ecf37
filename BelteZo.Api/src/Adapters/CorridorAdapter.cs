/*
 * Builds a Corridor model from its DTO in one direction only. It copies the country codes, name,
 * currency, popular flag and dialling code, and passes the transfer methods through
 * CorridorTransferMethodsAdapter.
 */
using BelteZo.Api.Base;
using BelteZo.Api.Dtos.MoneyTransfer;
using BelteZo.Models.MoneyTransfer;

namespace BelteZo.Api.Adapters
{
    public class CorridorAdapter : AdapterBase<CorridorDto, Corridor>
    {
        public override Corridor Adapt(CorridorDto dto)
        {
            // A missing corridor stays null instead of becoming an empty one.
            if (dto == null)
                return null;
            return new Corridor
            {
                Code2 = dto.Code2,
                Code3 = dto.Code3,
                Name = dto.Name,
                Currency = dto.Currency,
                IsPopular = dto.IsPopular,
                IsdCode = dto.IsdCode,
                MoneyTransferMethods = new CorridorTransferMethodsAdapter().Adapt(dto.MoneyTransferMethods)
            };
        }
    }
}
