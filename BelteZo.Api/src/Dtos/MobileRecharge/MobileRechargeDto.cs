/*
 * Recharge history entry: who was recharged, the amounts involved, the operator, the number, the
 * date and the status.
 */
using System;

namespace BelteZo.Api.Dtos.MobileRecharge
{
    public class MobileRechargeDto
    {
        /// <summary>
        /// A string here, while MobileRechargeDetailsRequestDto asks for a recharge by an int Id.
        /// </summary>
        public string Id
        {
            get; set;
        }

        public string BeneficiaryFullName
        {
            get; set;
        }

        /// <summary>
        /// The four amounts travel separately, and nothing here derives TotalAmount from
        /// RechargeAmount and FeeAmount.
        /// </summary>
        public TransactionAmountDto RechargeAmount
        {
            get; set;
        }

        public TransactionAmountDto FeeAmount
        {
            get; set;
        }

        public TransactionAmountDto TotalAmount
        {
            get; set;
        }

        public TransactionAmountDto ReceiveAmount
        {
            get; set;
        }

        public string RechargeType
        {
            get; set;
        }

        public string Operator
        {
            get; set;
        }

        public string MobileNumber
        {
            get; set;
        }

        public string SecretCode
        {
            get; set;
        }

        /// <summary>
        /// Not nullable; an absent date becomes DateTime.MinValue.
        /// </summary>
        public DateTime Date
        {
            get; set;
        }

        public string Status
        {
            get; set;
        }

        public string Remarks
        {
            get; set;
        }
    }
}
