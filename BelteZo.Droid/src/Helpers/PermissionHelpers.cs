/*
 * Maps the app's Permissions values to Android manifest permission strings.
 */
using Android;
using BelteZo.Models.Consts;

namespace BelteZo.Droid.Helpers
{
    public static class PermissionHelpers
    {
        public static string[] GetNativePermissions(Permissions[] permissions)
        {
            // Results line up with the inputs by index, so an unmapped entry leaves an empty
            // string at its position.
            var nativePermissions = new string[permissions.Length];

            for (var i = 0; i < permissions.Length; i++)
            {
                var permission = permissions[i];
                nativePermissions[i] = GetNativePermission(permission);
            }

            return nativePermissions;
        }
        
        public static string GetNativePermission(Permissions permission)
        {
            var nativePermission = string.Empty;
            // Values without a case, and Biometric below API 23, come back as string.Empty rather
            // than null.
            switch (permission)
            {
                case Permissions.Camera:
                    nativePermission = Manifest.Permission.Camera;
                    break;
                case Permissions.WriteStorage:
                    nativePermission = Manifest.Permission.WriteExternalStorage;
                    break;
                case Permissions.Biometric:
                    // RunningAboveApi30 includes API 30 itself, so API 30 and later get
                    // UseBiometric while API 23 through 29 get UseFingerprint.
                    if (SdkVersionHelpers.RunningAboveApi30())
                        nativePermission = Manifest.Permission.UseBiometric;
                    else if (SdkVersionHelpers.RunningAboveApi23())
                        nativePermission = Manifest.Permission.UseFingerprint;
                    break;
            }

            return nativePermission;
        }
    }
}
