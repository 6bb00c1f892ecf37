namespace BelteZo.Api.Dtos
{
    /// <summary>
    /// Asks whether a phone number may register, reset its password or be unblocked.
    /// </summary>
    public class EligibilityRequestDto
    {
        public string PhoneNumber { get; set; }
    }
}
