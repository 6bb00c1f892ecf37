using BelteZo.Models.Consts;
namespace BelteZo.Base.Services.Essentials
{
    /// <summary>
    /// Permissions here is the type from BelteZo.Models.Consts, not the Xamarin.Essentials class
    /// of the same name.
    /// </summary>
    public interface IPermissionsService
    {
        /// <summary>
        /// Checks for the permission.
        /// </summary>
        /// <returns>whether the permission is granted or not.</returns>
        bool HasPermission(Permissions permission);

        /// <summary>
        /// Checks the required permission and displays a native pop-up message to ask for it if required.
        /// </summary>
        /// <param name="permission">permission to check.</param>
        void CheckPermissionAndRequestIfNeeded(Permissions permission);
    }
}
