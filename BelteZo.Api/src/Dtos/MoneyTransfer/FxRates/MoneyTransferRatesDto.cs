/*
 * Wraps a read-only list of rate quotes together with the user's first-transfer and loyalty flags
 * and loyalty count.
 */
using BelteZo.Models.Attributes;
using Newtonsoft.Json;
using System.Collections.Generic;

namespace BelteZo.Api.Dtos.MoneyTransfer.FxRates
{
    public class MoneyTransferRatesDto
    {
        public IReadOnlyList<MoneyTransferRateDto> FxRates  { get; set; }
        public bool IsFirstTransfer { get; set; }
        public bool IsLoyalty { get; set; }
        public int LoyaltyCount { get; set; }
    }
}
