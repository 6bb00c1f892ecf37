/*
 * Describes one card transaction: merchant, amount, timestamp and whether it was a charge.
 */
using System;

namespace BelteZo.Api.Dtos.Card
{
    public class CardTransactionDto
    {
        public string MerchantName { get; set; }

        public TransactionAmountDto Amount { get; set; }

        public DateTime Date { get; set; }

        public bool IsCharge { get; set; }
    }
}
