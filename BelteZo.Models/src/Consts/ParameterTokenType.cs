/*
 * String markers naming a token type as either OTP or PASSWORD.
 */
namespace BelteZo.Models.Consts
{
    public class ParameterTokenType
    {
        public const string OTP = "OTP";
        public const string PASSWORD = "PASSWORD";
    }
}
