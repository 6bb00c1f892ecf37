/*
 * Converts in both directions between the shared transaction amount DTO and the donation amount
 * model. Currency, Amount and IsPopular are copied each way, so a round trip keeps all three
 * values.
 */
using BelteZo.Api.Base;
using BelteZo.Api.Dtos;
using BelteZoModel = BelteZo.Models.Donations.DonationAmount;

namespace BelteZo.Api.Adapters.Donations;

/// <summary>
/// The class has no access modifier, so it is internal to this assembly. Each Adapt overload
/// returns null for null input.
/// </summary>
class DonationTransactionAmountAdapter: AdapterBase<TransactionAmountDto, BelteZoModel>
{
    public override BelteZoModel? Adapt(TransactionAmountDto? dto)
    {
        if (dto is null)
        {
            return default;
        }

        return new BelteZoModel { Currency = dto.Currency, Amount = dto.Amount, IsPopular = dto.IsPopular };
    }

    public override TransactionAmountDto? Adapt(BelteZoModel? model)
    {
        if (model is null)
        {
            return default;
        }

        return new TransactionAmountDto { Amount = model.Amount, Currency = model.Currency, IsPopular = model.IsPopular };
    }
}
