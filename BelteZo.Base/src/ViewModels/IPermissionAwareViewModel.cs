/*
 * View model contract for runtime permissions: HasPermission checks a Permissions value,
 * RequestPermissionIfNeeded takes the same value, and PermissionNotGrantedAsyncCommand is exposed
 * as a command.
 */
using BelteZo.Base.Commands;
using BelteZo.Models.Consts;

namespace BelteZo.Base.ViewModels
{
    public interface IPermissionAwareViewModel
    {
        IAsyncCommand PermissionNotGrantedAsyncCommand { get; }

        bool HasPermission(Permissions permission);

        void RequestPermissionIfNeeded(Permissions permission);
    }
}
