namespace BelteZo.Api.Dtos
{
    /// <summary>
    /// Card security code and ATM PIN checked when a new device is bound.
    /// </summary>
    public class VerifyUniqueDeviceIdRequestDto
    {
        public string CVC { get; set; }
        public string PinNumber { get; set; }
    }
}
