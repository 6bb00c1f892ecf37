/*
 * Extends a mobile recharge with the full beneficiary record, a second fee value named Fee beside
 * the inherited FeeAmount, and a code.
 */
using BelteZo.Models.Attributes;

namespace BelteZo.Models.Api
{
    [Preserve(AllMembers = true)]
    public class MobileRechargeDetails : MobileRecharge
    {
        public MobileRechargeBeneficiary Beneficiary { get; set; }
        public TransactionAmount Fee { get; set; }
        public string Code { get; set; }
    }
}
