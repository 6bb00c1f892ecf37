/*
 * Toggle for the auto-renewal of one beneficiary and product; the lowercase property names are
 * used as they stand for the keys.
 */
namespace BelteZo.Api.Dtos.MobileRecharge
{
    public class UpdateAutoRenewalDto
    {
        public string beneficiaryId
        {
            get; set;
        }

        public string productCode
        {
            get; set;
        }

        public bool IsActive
        {
            get; set;
        }
    }
}
