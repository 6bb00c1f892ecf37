/*
 * Plain data holders for a policy's status: title, description and priority text, plus renewal
 * details with a call-to-action flag, action, copy text and a total amount.
 */
namespace BelteZo.Api.Dtos.ILOE
{
    public class ILOEPolicyStatus
    {
        public string PolicyTitle { get; set; }
        public string PolicyDescription { get; set; }
        public string Priority { get; set; }
        public ILOERenewalInfo PolicyRenewalInfo { get; set; }
    }

    public class ILOERenewalInfo
    {
        public bool EnableCTA { get; set; }
        public string CTAAction { get; set; }
        public string CTACopy { get; set; }
        public Models.ILOE.ILOEInstallmentAmount TotalAmount { get; set; }
    }
}
