/*
 * Describes one card transaction: merchant, amount, date, and two flags for whether it is a charge
 * and whether it is the first in its month.
 */
using System;
using BelteZo.Models.Attributes;

namespace BelteZo.Models.Api
{
    [Preserve(AllMembers = true)]
    public class CardTransaction
    {
        public string MerchantName { get; set; }
        public TransactionAmount Amount { get; set; }
        public DateTime Date { get; set; }
        public bool IsCharge { get; set; }
        public bool IsFirstInMonth { get; set; }
    }
}
