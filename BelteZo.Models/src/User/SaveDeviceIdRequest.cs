/*
 * Holds a unique device id and the device model for saving.
 */
using BelteZo.Models.Api;

namespace BelteZo.Models.User
{
    public class SaveDeviceIdRequest 
    {
        public string UniqueDeviceId { get; set; }
        public string Model { get; set; }
    }
}
