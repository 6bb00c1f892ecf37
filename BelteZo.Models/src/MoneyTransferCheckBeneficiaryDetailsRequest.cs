/*
 * Groups the user id, country code, beneficiary first and last name, transfer method and account
 * number as strings for one beneficiary check.
 */
using BelteZo.Models.Attributes;

namespace BelteZo.Models
{
    [Preserve(AllMembers = true)]
    public class MoneyTransferCheckBeneficiaryDetailsRequest
    {
        public string UserId { get; set; }
        public string CountryCode2 { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string TransferMethod { get; set; }
        public string AccountNumber { get; set; }
    }
}
