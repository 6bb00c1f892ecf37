/*
 * Runs the app's sign-in and Api classes against the backend that BackendHost finds or starts.
 * SignInAsync posts the sign-in page and yields a redirect carrying a code. TokenApi trades that
 * code and GetCodeVerifier's verifier for tokens, and SignedInApisAsync wires those tokens into
 * UsersApi and DonationsApi. Backend state lasts the whole run, so balance checks compare against
 * a value read just before acting.
 */
using BelteZo.Api.Adapters;
using BelteZo.Api.Api.Donations;
using BelteZo.Api.Api.Token;
using BelteZo.Api.Api.Users;
using BelteZo.Api.Dtos.Donations;
using BelteZo.Base.Services.ErrorManagement.Exceptions;
using BelteZo.Base.Services.Essentials;
using BelteZo.Base.Services.Helpers;
using BelteZo.Base.Services.Serialization;
using BelteZo.Core.ErrorManagement;
using BelteZo.Models.Api;

namespace BelteZo.Tests.Backend
{
    /// <summary>
    /// The app's sign-in and Api classes against the backend stand-in: the login URL the app
    /// builds, the sign-in page, the token exchange, and a payment that changes the balance.
    /// </summary>
    public class BackendTests
    {
        [Fact]
        public async Task Signing_in_on_the_page_gives_a_code_that_TokenApi_exchanges_for_the_users_tokens()
        {
            // The number is typed in local form, and the Username assertion below expects the
            // backend to map it to the seeded account's stored phone.
            var redirect = await BackendHost.SignInAsync(VeltalixConnectHelpers.GetLoginUrl(null), "050 123 4567", BackendHost.Password);

            Assert.StartsWith(VeltalixConnectHelpers.BuildRedirectUri(VeltalixConnectHelpers.LoginRedirectUri), redirect.ToString());
            var code = System.Web.HttpUtility.ParseQueryString(redirect.Query)["code"];
            var dto = await TokenApi().AuthenticateAsync(code, VeltalixConnectHelpers.GetCodeVerifier(), CancellationToken.None);
            var token = new TokenAdapter().Adapt(dto);

            Assert.Equal(BackendHost.Phone, token.Username);
            Assert.False(string.IsNullOrWhiteSpace(token.AccessToken));
        }

        [Fact]
        public async Task A_wrong_password_gets_no_code_and_a_code_is_exchanged_only_once()
        {
            // A refused password gives null, because the page answers again instead of redirecting
            // with 302 Found.
            Assert.Null(await BackendHost.SignInAsync(VeltalixConnectHelpers.GetLoginUrl(BackendHost.Phone), BackendHost.Phone, "not-the-password"));

            var redirect = await BackendHost.SignInAsync(VeltalixConnectHelpers.GetLoginUrl(BackendHost.Phone), BackendHost.Phone, BackendHost.Password);
            var code = System.Web.HttpUtility.ParseQueryString(redirect.Query)["code"];
            // One verifier is used for both exchanges, so the second can fail only because the
            // code was already spent.
            var verifier = VeltalixConnectHelpers.GetCodeVerifier();
            await TokenApi().AuthenticateAsync(code, verifier, CancellationToken.None);

            await Assert.ThrowsAsync<VeltalixConnectTokenException>(() => TokenApi().AuthenticateAsync(code, verifier, CancellationToken.None));
        }

        [Fact]
        public async Task A_donation_is_taken_off_the_balance_and_heads_the_card_transactions()
        {
            var (users, donations, userId) = await SignedInApisAsync();
            // Read first because earlier tests in the run may already have spent from the same
            // seeded balance.
            var before = (await users.GetCardBalanceDetailsAsync(userId, CancellationToken.None)).BalanceAmount;

            var answer = await donations.PostDonationAsync(new DonationRequestDto { CampaignId = 1, Amount = 10m }, CancellationToken.None);

            Assert.Equal("Success", answer.Status);
            // If the balance read as 50, a donation of 10 must leave exactly 40.
            Assert.Equal(before - 10m, (await users.GetCardBalanceDetailsAsync(userId, CancellationToken.None)).BalanceAmount);
            // Index 0 must be the donation just made, so the list has to come newest first.
            var latest = (await users.GetCardTransactionsAsync(userId, 1, CancellationToken.None))[0];
            Assert.True(latest.IsCharge);
            Assert.Equal(10m, latest.Amount.Amount);
            Assert.Contains("Donation", latest.MerchantName);
        }

        [Fact]
        public async Task A_payment_above_the_balance_is_refused_as_InsufficientBalance_and_takes_nothing()
        {
            var (users, donations, userId) = await SignedInApisAsync();
            var before = (await users.GetCardBalanceDetailsAsync(userId, CancellationToken.None)).BalanceAmount;

            // One above the balance just read, e.g. 40 gives 41, so the payment cannot be covered.
            var error = await Assert.ThrowsAsync<ApiException>(() => donations.PostDonationAsync(new DonationRequestDto { CampaignId = 1, Amount = before + 1m }, CancellationToken.None));

            Assert.Equal("InsufficientBalance", error.Message);
            // An unchanged balance shows that a refused payment takes nothing.
            Assert.Equal(before, (await users.GetCardBalanceDetailsAsync(userId, CancellationToken.None)).BalanceAmount);
        }

        private static TokenApi TokenApi() => new TokenApi(BackendHost.CreateApiClient(), new JsonSerializer(), Stub<BelteZo.Base.Services.Monitoring.IEventTrackingManager>.Of(_ => null));

        /// <summary>
        /// Signs the seeded user in end to end, then gives both Api classes one ApiClient, a token
        /// manager handing out that token and a storage stub; the user id comes from the profile
        /// looked up by the token's Username.
        /// </summary>
        private static async Task<(UsersApi, DonationsApi, string)> SignedInApisAsync()
        {
            var redirect = await BackendHost.SignInAsync(VeltalixConnectHelpers.GetLoginUrl(null), BackendHost.Phone, BackendHost.Password);
            var code = System.Web.HttpUtility.ParseQueryString(redirect.Query)["code"];
            var token = new TokenAdapter().Adapt(await TokenApi().AuthenticateAsync(code, VeltalixConnectHelpers.GetCodeVerifier(), CancellationToken.None));
            var client = BackendHost.CreateApiClient();
            var tokens = BackendHost.TokenManager(token);
            // Every storage call answers null, or a completed Task for plain Task methods, so the
            // Api classes find nothing stored.
            var storage = Stub<ISecureStorage>.Of(_ => null);
            var users = new UsersApi(client, tokens, storage, new JsonSerializer());
            var profile = await users.GetUserProfileByPhoneNumberAsync(token.Username, CancellationToken.None);
            return (users, new DonationsApi(client, tokens, storage, new JsonSerializer()), profile.Id);
        }
    }
}
