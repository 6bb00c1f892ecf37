/*
 * Request carrying a device's unique id and its model to save.
 */
namespace BelteZo.Api.Dtos
{
    public class SaveDeviceIdRequestDto
    {
        public string UniqueDeviceId { get; set; }
        public string Model { get; set; }
    }
}
