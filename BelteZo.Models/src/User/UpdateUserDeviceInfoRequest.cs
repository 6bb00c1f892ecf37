/*
 * Links a device id and its model to a user id.
 */
namespace BelteZo.Models.User
{
    public class UpdateUserDeviceInfoRequest
    {
        public string DeviceId { get; set; }
        public string UserId { get; set; }
        public string Model { get; set; }
    }
}
