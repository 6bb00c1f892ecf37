/*
 * Cash pickup and bank transfer rates for a country; ExpiryDate is nullable, so a rate may carry
 * no expiry.
 */
using System;
using BelteZo.Models.Attributes;

namespace BelteZo.Models.Api
{
    [Preserve(AllMembers = true)]
    public class CountryRates
    {
        public decimal CashPickupRate { get; set; }
        public decimal BankTransferRate { get; set; }
        public DateTime? ExpiryDate { get; set; }
    }
}
