namespace BelteZo.Core.Services.Login
{
    /// <summary>
    /// Why the user is logged out. LoginService.LogoutAsync clears the tokens for a user's own
    /// choice and for a blocked user, and tells the user when the session expired or the account
    /// is blocked; the other reasons only end the session.
    /// </summary>
    public enum LogoutReasons
    {
        NotSpecified,
        UserLogoutSelection,
        SessionExpired,
        UserBlocked,
        AutoUnblockLimitExceeded,
        Navigation,
        FromApi
    }
}
