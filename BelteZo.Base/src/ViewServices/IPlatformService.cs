/*
 * Platform abstraction for device features: WhatsApp chat and sharing, the clipboard, a calendar
 * picker, URL opening, dialing, full-screen video and the store review popup, plus queries for
 * security status, OS version, network strength and a unique id.
 */
using System.Threading.Tasks;
using BelteZo.Base.ViewModels;
using BelteZo.Models;
using BelteZo.Models.Consts;

namespace BelteZo.Base.ViewServices
{
    public interface IPlatformService
    {
        Task StartWhatsAppChatAsync(string phoneNumber);

        Task StartWhatsAppSendList(string sharePin);

        Task CopyString(string value);

        /// <summary>
        /// System.DateTime is fully qualified, so the name stays unambiguous next to the imported
        /// BelteZo.Models namespaces.
        /// </summary>
        Task<System.DateTime> ShowCalendarDialogAsync(System.DateTime initialDate, CalendarConfiguration calendarConfiguration);

        Task<bool> OpenUrlAsync(string url);

        Task DialPhoneNumberAsync(string phoneNumber);

        Task PlayVideoFullScreenAsync(string videoUrl);

        /// <summary>
        /// Most members are asynchronous; the three Get members for security status, OS version and
        /// network strength return synchronously.
        /// </summary>
        DeviceSecurityStatus GetDeviceSecurityStatus();

        string GetDeviceOsVersion();

        BelteZo.Models.DeviceSecurityCheck.DeviceNetworkStatus GetNetworkStrength();

        Task PresentAppStoreReviewPopup();

        Task<string> GetDeviceUniqueIdAsync();
    }
}
