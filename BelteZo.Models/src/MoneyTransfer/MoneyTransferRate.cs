/*
 * One FX quote for a transfer type: currencies, amount, rate, fee, credit and debit totals, all as
 * decimals, plus the conversion date.
 */
namespace BelteZo.Models.MoneyTransfer
{
    using System;

    using BelteZo.Models.Attributes;

    [Preserve(AllMembers = true)]
    public class MoneyTransferRate
    {
        public string TransferType { get; set; }

        public string FromCurrency { get; set; }

        public string ToCurrency { get; set; }

        public decimal Amount { get; set; }

        public decimal FxRate { get; set; }

        public decimal TotalCreditAmount { get; set; }

        public decimal TotalFeeAmount { get; set; }

        public DateTime ConversionDate { get; set; }

        public decimal TotalDebitAmount { get; set; }
    }
}
