namespace BelteZo.Api.Dtos
{
    /// <summary>
    /// Body of the user update routes; each route sends the user id and the one field it changes.
    /// </summary>
    public class UpdateUserRequestDto
    {
        public string UserId { get; set; }
        public string Email { get; set; }
        public string Password { get; set; }
        public string PhoneNumber { get; set; }
        public string DeviceToken { get; set; }
    }
}
