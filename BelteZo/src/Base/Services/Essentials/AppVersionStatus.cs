/*
 * Three outcomes of an app version check, one meaning no connection.
 */
namespace BelteZo.Base.Services.Essentials
{
    public enum AppVersionStatus
    {
        UpdateAvailable,
        NoInternetConnection,
        UpToDate
    }
}
