namespace BelteZo.Api.Dtos
{
    /// <summary>
    /// The part of an id token's payload the app reads.
    /// </summary>
    public class UsernameJwtToken
    {
        public string Username { get; set; }
    }
}
