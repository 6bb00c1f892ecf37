/*
 * Builds the sign-in URL with an OAuth PKCE code challenge; the login endpoint and client id come
 * from the environment settings and the rest from the shared settings. GetLoginUrl creates a new
 * random code verifier, keeps it in a static field and puts only its hash in the URL.
 * GetCodeVerifier then hands the verifier out once and clears it, so the two are called in that
 * order, once per sign-in.
 */
using System.Security.Cryptography;
using System.Text;

using BelteZo.Base.Services;

namespace BelteZo.Base.Services.Helpers
{
    public static class VeltalixConnectHelpers
    {
        /// <summary>
        /// Names of the redirects under "Redirect" in the settings: where the sign-in page sends
        /// the browser after a sign-in, and after "forgot password".
        /// </summary>
        public const string LoginRedirectUri = "Success";

        public const string ForgotRedirectUri = "Forgot";

        /// <summary>
        /// Shared by every caller: a second GetLoginUrl before GetCodeVerifier replaces the first
        /// verifier, so the first URL's challenge no longer has a matching verifier.
        /// </summary>
        private static string _codeVerifier;

        /// <summary>
        /// The redirect URI of the given name, as the settings hold it (e.g. "Redirect:Success").
        /// </summary>
        public static string BuildRedirectUri( string redirectName )
        {
            return EdcConfigurationManager.Settings[$"Redirect:{redirectName}"];
        }
        
        public static string GetLoginUrl( string loginHint )
        {
            CreateCodeVerifier();

            var url =                   $"{EdcConfigurationManager.Environment["Login"]}?" +
                                            $"response_type={EdcConfigurationManager.Settings["Login:ResponseType"]}&" +
                                            $"client_id={EdcConfigurationManager.Environment["ClientId"]}&" +
                                            $"scope={EdcConfigurationManager.Settings["Scope"]}&" +
                                            $"prompt={EdcConfigurationManager.Settings["Login:Prompt"]}&" +
                                            $"display={EdcConfigurationManager.Settings["Login:Display"]}&" +
                                            $"redirect_uri={EdcConfigurationManager.Settings["Redirect:Success"]}&" +
                                            $"state={System.Guid.NewGuid()}&" +
                                            $"nonce={System.Guid.NewGuid()}&" +
                                            $"acr_values=tenant%3A{EdcConfigurationManager.Settings["Tenant"]}&" +
                                            $"ui_locales={EdcConfigurationManager.Settings["Login:Culture"]}&" +
                                            $"code_challenge={CreateCodeChallenge(_codeVerifier)}&" +
                                            $"code_challenge_method={EdcConfigurationManager.Settings["Login:ChallengeMethod"]}";

            if (!string.IsNullOrWhiteSpace(loginHint))
            {
                url += $"&login_hint={loginHint}";
            }

            return url;
        }

        public static string GetCodeVerifier()
        {
            var codeVerifier = _codeVerifier;

            _codeVerifier = null;

            return codeVerifier;
        }

        private static void CreateCodeVerifier()
        {
            using var rng = RandomNumberGenerator.Create();

            // 64 random bytes give 86 URL-safe characters once the padding is dropped, 88 with it.
            var bytes = new byte[64];

            rng.GetBytes(bytes);

            _codeVerifier = bytes.ToBase64();
        }

        private static string CreateCodeChallenge( string codeVerifier )
        {
            using var sha256 = SHA256.Create();
            
            // The challenge is the SHA-256 hash of the verifier's ASCII text, in the same URL-safe
            // Base64 form.
            return sha256.ComputeHash(Encoding.ASCII.GetBytes(codeVerifier)).ToBase64();
        }
    }
}
