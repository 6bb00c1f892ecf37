/*
 * Maps MoneyTransferLoyaltyDetailsDto onto the model, copying the first-transfer flag, the loyalty
 * flag and LoyaltyCount. MoneyTransferRatesAdapter copies the same three values into its own
 * model.
 */
using BelteZo.Api.Dtos.MoneyTransfer;
using BelteZo.Api.Base;
using BelteZo.Models.MoneyTransfer;

namespace BelteZo.Api.Adapters.MoneyTransfer
{
    public class MoneyTransferLoyaltyDetailsAdapter : AdapterBase<MoneyTransferLoyaltyDetailsDto, BelteZo.Models.MoneyTransfer.MoneyTransferLoyaltyDetails>
    {
        public override BelteZo.Models.MoneyTransfer.MoneyTransferLoyaltyDetails Adapt(MoneyTransferLoyaltyDetailsDto dto)
        {
            // A null DTO yields null rather than a model with default flags and a zero count.
            if (dto == null)
            {
                return null;
            }

            BelteZo.Models.MoneyTransfer.MoneyTransferLoyaltyDetails model = new BelteZo.Models.MoneyTransfer.MoneyTransferLoyaltyDetails();

            model.IsFirstTransfer = dto.IsFirstTransfer;
            model.IsLoyalty = dto.IsLoyalty;
            model.LoyaltyCount = dto.LoyaltyCount;    
            
            return model;
        }
    }
}
