/*
 * Checks Android runtime permissions for the app's Permissions values and requests any that are
 * missing. Each value is mapped to its native permission name, and the status is derived from the
 * grant check, the set of names requested by this instance and the rationale flag. When a
 * permission has been requested, its native names are added to that set. Later status checks on
 * those names then read the rationale flag.
 */
using System.Collections.Generic;
using AndroidX.Core.App;
using AndroidX.Core.Content;
using BelteZo.Base.Services.Essentials;
using BelteZo.Droid.Helpers;
using BelteZo.Models.Consts;

namespace BelteZo.Droid.ViewServices
{
    public class PermissionsService : IPermissionsService
    {
        /// <summary>
        /// In-memory only: a new instance, or a restart of the process, reports NotAsked again
        /// for a permission until it has been requested.
        /// </summary>
        private readonly HashSet<string> _requestedPermissions = new HashSet<string>();

        public PermissionsService()
        {
        }

        /// <summary>
        /// Sends a request only while the derived status is NotAsked, so a permission read as
        /// Denied is not requested again from here.
        /// </summary>
        public void CheckPermissionAndRequestIfNeeded(Permissions permission)
        {
            string permissionToCheck = PermissionHelpers.GetNativePermission(permission);
            if (HasPermission(permission))
            {
                return;
            }

            AuthorizationStatus status = GetAuthorizationStatus(permissionToCheck);

            if (status == AuthorizationStatus.NotAsked)
            {
                RequestPermissions(new Permissions[] { permission });
            }
        }

        public bool HasPermission(Permissions permission)
        {
            AuthorizationStatus status = GetAuthorizationStatus(permission);
            return status == AuthorizationStatus.Authorized;
        }

        AuthorizationStatus GetAuthorizationStatus(Permissions permission)
        {
            string permissionToCheck = PermissionHelpers.GetNativePermission(permission);
            return GetAuthorizationStatus(permissionToCheck);
        }

        /// <summary>
        /// Trace for a missing camera permission: first call → not in the set → NotAsked →
        /// requested and recorded; user declines once → rationale true → NotAsked again → requested
        /// again; user blocks further prompts → rationale false → Denied.
        /// </summary>
        AuthorizationStatus GetAuthorizationStatus(string permission)
        {
            Android.Content.PM.Permission result = ContextCompat.CheckSelfPermission(Application.CurrentActivity, permission);
            if (result == Android.Content.PM.Permission.Granted)
            {
                return AuthorizationStatus.Authorized;
            }

            if (!_requestedPermissions.Contains(permission))
            {
                return AuthorizationStatus.NotAsked;
            }

            // The variable holds the rationale flag, not a grant. A true value means the system
            // still allows asking, so it maps back to NotAsked.
            bool granted = ActivityCompat.ShouldShowRequestPermissionRationale(Application.CurrentActivity, permission);
            if (!granted)
            {
                return AuthorizationStatus.Denied;
            }

            return AuthorizationStatus.NotAsked;
        }

        void RequestPermissions(Permissions[] permissions)
        {
            string[] permissionsToCheck = PermissionHelpers.GetNativePermissions(permissions);
            RequestPermissions(permissionsToCheck);
        }

        void RequestPermissions(string[] permissions)
        {
            // Every request uses the Camera request code, whatever permissions are in the array.
            ActivityCompat.RequestPermissions(Application.CurrentActivity, permissions, PermissionRequestCodes.Camera);
            // Names are recorded when the request is sent, not when the user answers, so status
            // checks right after a request already go to the rationale branch.
            _requestedPermissions.UnionWith(permissions);
        }
    }
}
