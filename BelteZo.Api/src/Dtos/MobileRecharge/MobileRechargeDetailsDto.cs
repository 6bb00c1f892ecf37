
/*
 * Extends MobileRechargeDto with the beneficiary, a code and a Fee; Fee sits beside the inherited
 * FeeAmount, and both are TransactionAmountDto.
 */
namespace BelteZo.Api.Dtos.MobileRecharge
{
    public class MobileRechargeDetailsDto : MobileRechargeDto
    {
        public Beneficiaries.MobileRechargeBeneficiaryDto Beneficiary
        {
            get; set;
        }

        public string Code
        {
            get; set;
        }

        public TransactionAmountDto Fee
        {
            get; set;
        }
    }
}
