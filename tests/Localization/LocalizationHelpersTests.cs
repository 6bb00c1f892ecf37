/*
 * Exercises LocalizationHelpers lookups against its static server dictionaries; each test resets
 * them to null in finally so later tests see built-in texts only.
 */
using BelteZo.Localization;

namespace BelteZo.Tests.Localization
{
    public class LocalizationHelpersTests
    {
        [Fact]
        public void GetString_prefers_the_server_text_when_one_is_loaded()
        {
            LocalizationHelpers.StringResources = new Dictionary<string, string> { ["Account_Number"] = "Server text" };
            try
            {
                Assert.Equal("Server text", LocalizationHelpers.GetString("Account_Number"));
            }
            finally
            {
                LocalizationHelpers.StringResources = null;
            }
        }

        [Fact]
        public void GetString_returns_the_built_in_text_without_server_texts()
        {
            // With StringResources null, the built-in resources answer.
            Assert.Equal("Account number", LocalizationHelpers.GetString("account_number"));
        }

        [Fact]
        public void GetError_skips_a_blank_server_text_and_falls_back_to_the_generic_error()
        {
            LocalizationHelpers.ErrorResources = new Dictionary<string, string> { ["AccountBlocked"] = " " };
            try
            {
                // A whitespace-only server text counts as missing, so the built-in error text is
                // used.
                Assert.Equal("Account blocked", LocalizationHelpers.GetError("AccountBlocked"));
                Assert.Equal(Errors.Generic, LocalizationHelpers.GetError("NoSuchError"));
                // Passing false turns off the generic fallback, so an unknown key gives null.
                Assert.Null(LocalizationHelpers.GetError("NoSuchError", false));
            }
            finally
            {
                LocalizationHelpers.ErrorResources = null;
            }
        }
    }
}
