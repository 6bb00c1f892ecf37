namespace BelteZo.Api.Dtos
{
    /// <summary>
    /// Card details that prove the owner of a phone number when the password is forgotten.
    /// </summary>
    public class VerifyForgotPasswordDetailsRequestDto
    {
        public string CardNumber { get; set; }
        public string CVC { get; set; }
        public string PhoneNumber { get; set; }
        public string PinNumber { get; set; }
    }
}
