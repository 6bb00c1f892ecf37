/*
 * A user id and the password to check for that user.
 */
namespace BelteZo.Api.Dtos
{
    public class VerifyPasswordRequestDto
    {
        public string UserId { get; set; }
        public string Password { get; set; }
    }
}
