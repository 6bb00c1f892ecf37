/*
 * A read-only list of FX quotes returned with loyalty state: the first-transfer flag, loyalty flag
 * and loyalty count.
 */
namespace BelteZo.Models.MoneyTransfer
{
    using System.Collections.Generic;

    using BelteZo.Models.Attributes;

    [Preserve(AllMembers = true)]
    public class MoneyTransferRates
    {
        public IReadOnlyList<MoneyTransferRate> FxRates { get; set; }

        public bool IsFirstTransfer { get; set; }

        public bool IsLoyalty { get; set; }

        public int LoyaltyCount { get; set; }
    }
}
