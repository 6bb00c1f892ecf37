/*
 * Record of one mobile recharge: beneficiary name, operator and number, recharge type, status,
 * remarks, date and a secret code, with four amounts.
 */
using System;
using BelteZo.Models.Attributes;

namespace BelteZo.Models.Api
{
    [Preserve(AllMembers = true)]
    public class MobileRecharge
    {
        public string Id { get; set; }
        public string BeneficiaryFullName { get; set; }
        /// <summary>
        /// RechargeAmount, FeeAmount, TotalAmount and ReceiveAmount are independent values; nothing
        /// here derives the total from the others.
        /// </summary>
        public TransactionAmount RechargeAmount { get; set; }
        public TransactionAmount FeeAmount { get; set; }
        public TransactionAmount TotalAmount { get; set; }
        public TransactionAmount ReceiveAmount { get; set; }
        public string RechargeType { get; set; }
        public string Operator { get; set; }
        public string MobileNumber { get; set; }
        public string SecretCode { get; set; }
        public DateTime Date { get; set; }
        public string Status { get; set; }
        public string Remarks { get; set; }
    }
}
