/*
 * Drives the app through AppHost: a launch opens on the intro screen, and AppHost.SignedIn signs
 * in and reaches the dashboard.
 */
using Android.Host;
using BelteZo.Tests.Backend;

namespace BelteZo.Tests.App
{
    /// <summary>Sign in and out; the dashboard.</summary>
    public class StartJobsTests
    {
        [Fact]
        public void Signing_in_with_phone_and_password_on_the_sign_in_page_reaches_the_dashboard()
        {
            AppHost.Launch();
            Assert.Equal("IntroductivePageActivity", AppHost.Screen);

            AppHost.SignedIn();
        }

        [Fact]
        public void The_dashboard_shows_the_balance_the_backend_holds()
        {
            AppHost.SignedIn();

            // N2 gives two decimals with the current culture's group marks, so a backend balance
            // of 1234.5 must read "1,234.50 AED" under an invariant-style culture.
            Assert.Equal($"{AppHost.Balance():N2} AED", AppHost.Text("balanceAvailableCollapsedValueTextView"));
        }
    }
}
