/*
 * Names a user and the device id and model to store for them.
 */
namespace BelteZo.Api.Dtos.UserProfile
{
    public class UpdateUserDeviceRequestDto
    {
        public string DeviceId { get; set; }
        public string Model { get; set; }
        public string UserId { get; set; }
    }
}
