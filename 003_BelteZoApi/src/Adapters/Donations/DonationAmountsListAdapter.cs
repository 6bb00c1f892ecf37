using BelteZo.Api.Base;
using BelteZo.Api.Dtos.Donations;
using System.Collections.Generic;
using BelteZoModel = BelteZo.Models.Donations.DonationAmountsList;

namespace BelteZo.Api.Adapters.Donations;

public class DonationAmountsListAdapter: AdapterBase<DonationAmountsDto, BelteZoModel>
{
    /// <summary>
    /// No null check here: a null DTO throws when TransactionAmounts is read. The cast assumes the
    /// list adapter returns a list of DonationAmount.
    /// </summary>
    public override BelteZoModel? Adapt(DonationAmountsDto dto)
    {
        return new BelteZoModel { Amounts = (IReadOnlyList<Models.Donations.DonationAmount>?)new DonationTransactionAmountAdapter().Adapt(dto.TransactionAmounts) };
    }
}
