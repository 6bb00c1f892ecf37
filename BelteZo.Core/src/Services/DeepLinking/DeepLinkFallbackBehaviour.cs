/*
 * Pairs an error flag with a navigation target that defaults to Dashboard.
 */
namespace BelteZo.Core.Services.DeepLinking
{
    public class DeepLinkFallbackBehaviour
    {
        public bool ShowError;

        public string NavigateTo = "Dashboard";
    }
}
