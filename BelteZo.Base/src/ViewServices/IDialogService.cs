/*
 * Dialog contract for alerts, confirmations, status dialogs, popup menus and gallery picking.
 * Confirmation overloads return a DialogResponse, while plain alerts return only a Task. Most
 * methods take a CancellationToken, but the last four (the two status dialogs, the popup menu and
 * the gallery picker) do not.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using BelteZo.Models.Consts;
using BelteZo.Models.PopupMenu;

namespace BelteZo.Base.ViewServices
{
    public interface IDialogService
    {
        /// <summary>
        /// A constant on an interface needs C# 8 or later, and callers read it as
        /// IDialogService.ActionCancel.
        /// </summary>
        const int ActionCancel = 999;

        Task ShowAsync(string title, string message, string ok, CancellationToken ct);

        Task ShowErrorAsync(string message, CancellationToken ct);

        Task<DialogResponse> ShowAsync(string title, string message, string cancel, string ok, bool isDestructive, CancellationToken ct);

        Task<DialogResponse> ShowAsync(string message, string cancel, string ok, bool isDestructive, CancellationToken ct);

        Task ShowAsync(string message, string ok, CancellationToken ct);

        Task<DialogResponse> ShowRmtDialogAsync(string rmtStatus, string kycReason);

        /// <summary>
        /// No selection is returned here; IPopupMenuDelegate.OnPopupMenuOptionSelectedAsync is the
        /// member that takes an int action id.
        /// </summary>
        Task ShowPopupMenuAsync(List<PopupMenuOption> options, IPopupMenuDelegate @delegate);

        Task<string> SelectPictureFromGalleryAsync();

        Task<DialogResponse> ShowEmiratesIdStatusDialogAsync(string rmtStatus, string kycReason);
    }
}
