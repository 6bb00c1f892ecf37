namespace BelteZo.Models.AppUnblock
{
    /// <summary>
    /// Card details a blocked user gives to unblock the app; the PIN is asked only when PIN
    /// confirmation is on.
    /// </summary>
    public class VerifyAutoUnblockDetailsRequest
    {
        public string CardNumber { get; set; }
        public string CVC { get; set; }
        public string PhoneNumber { get; set; }
        public string PinNumber { get; set; }
    }
}
