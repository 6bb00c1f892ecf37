namespace BelteZo.Api.Dtos.Transfer.MobileRecharge
{
    /// <summary>
    /// A recipient's nickname, country and number, checked before the beneficiary is added.
    /// </summary>
    public class MobileRechargeBeneficiaryDetailsCheckRequestDto
    {
        public string UserId { get; set; }
        public string CountryCode2 { get; set; }
        public string PhoneNumber { get; set; }
        public string Nickname { get; set; }
    }
}
