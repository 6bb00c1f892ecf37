/*
 * Describes one exchange quote for a transfer type and currency pair: the amount, rate, credit,
 * fee and debit totals, and the conversion date.
 */
using System;

namespace BelteZo.Api.Dtos.MoneyTransfer.FxRates
{
    public class MoneyTransferRateDto
    {
        public string TransferType { get; set; }
        public string FromCurrency { get; set; }
        public string ToCurrency { get; set; }
        public decimal Amount { get; set; }
        public decimal FxRate { get; set; }
        public decimal TotalCreditAmount { get; set; }
        public decimal TotalFeeAmount { get; set; }
        public decimal TotalDebitAmount { get; set; }
        public DateTime ConversionDate { get; set; }
    }
}
