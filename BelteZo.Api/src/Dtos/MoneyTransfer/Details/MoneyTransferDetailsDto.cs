/*
 * Carries the full detail view of one sent transfer: beneficiary name and details, send, receive
 * and fee amounts, conversion rate, bank details, purpose, status history, receipt link and cash
 * pickup data. The bank and personal detail types come from the Beneficiaries namespace, which is
 * imported inside the namespace block.
 */
using System;
using System.Collections.Generic;

namespace BelteZo.Api.Dtos.MoneyTransfer.Details
{
    using BelteZo.Api.Dtos.MoneyTransfer.Beneficiaries;
    public class MoneyTransferDetailsDto
    {
        public string BeneficiaryFullName { get; set; }

        public decimal ConversionRate { get; set; }

        public TransactionAmountDto SendAmount { get; set; }

        public TransactionAmountDto ReceiveAmount { get; set; }

        public TransactionAmountDto Fee { get; set; }

        public MoneyTransferBeneficiaryBankDetailsDto BankDetails { get; set; }

        public MoneyTransferBeneficiaryPersonalDetailsDto BeneficiaryDetails { get; set; }

        public string MoneyTransferPurpose { get; set; }

        public string TransferMethod { get; set; }

        public DateTime DateSent { get; set; }

        public string ReferralCode { get; set; }

        public string Status { get; set; }

        public string Remarks { get; set; }

        public string Pin { get; set; }

        /// <summary>
        /// Status timeline steps, each flagged as current or future.
        /// </summary>
        public List<MoneyTransferStatusStepDto> MoneyTransferStatusSteps { get; set; }

        public string ReceiptUri { get; set; }

        public CashPickupTransferDetailsDto CashPickupTransferDetailsDto { get; set; }
    }
}
