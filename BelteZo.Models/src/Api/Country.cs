/*
 * Describes a country by its Code2 and Code3 codes, name, currency and dialing code. It also gives
 * its cash pickup provider, popular, bank transfer and cash pickup flags, and its rates.
 */
using System.Collections.Generic;
using BelteZo.Models.Attributes;
using BelteZo.Models.MoneyTransfer;

namespace BelteZo.Models.Api
{
    [Preserve(AllMembers = true)]
    public class Country
    {
        public string Code2 { get; set; }
        public string Code3 { get; set; }
        public string Name { get; set; }
        public string Currency { get; set; }
        public string IsdCode { get; set; }
        public string CashPickUpProvider { get; set; }
        public bool IsPopular { get; set; }
        public bool IsBankTransfer { get; set; }
        public bool IsCashPickup { get; set; }
        public CountryRates Rates { get; set; }
        /// <summary>
        /// Typed as a read-only list, so callers cannot add or remove methods through it, though
        /// the property itself can be reassigned.
        /// </summary>
        public IReadOnlyList<MoneyTransferMethod> MoneyTransferMethods { get; set; }
    }
}
