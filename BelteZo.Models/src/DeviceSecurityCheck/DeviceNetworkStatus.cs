/*
 * Holds a device's network type and its numeric speed and link readings as public fields.
 */
namespace BelteZo.Models.DeviceSecurityCheck
{
    public class DeviceNetworkStatus
    {
        public string NetworkType;

        public double UploadSpeed;

        public double DownloadSpeed;

        public double WifiSpeed;

        public double LinkLevel;
    }
}
