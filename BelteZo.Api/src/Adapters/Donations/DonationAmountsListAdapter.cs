using BelteZo.Api.Base;
using BelteZo.Api.Dtos.Donations;
using BelteZoModel = BelteZo.Models.Donations.DonationAmountsList;

namespace BelteZo.Api.Adapters.Donations;

public class DonationAmountsListAdapter: AdapterBase<DonationAmountsDto, BelteZoModel>
{
    /// <summary>
    /// No null check here: a null DTO throws when TransactionAmounts is read.
    /// </summary>
    public override BelteZoModel? Adapt(DonationAmountsDto dto)
    {
        return new BelteZoModel { Amounts = new DonationTransactionAmountAdapter().Adapt(dto.TransactionAmounts) };
    }
}
