/*
 * Holds a writable static camera request code, which is zero until assigned.
 */
namespace BelteZo.Droid.ViewServices
{
    public static class PermissionRequestCodes
    {
        public static int Camera;
    }
}
