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
    }
}
