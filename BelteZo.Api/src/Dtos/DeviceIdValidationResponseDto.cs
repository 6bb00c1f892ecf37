using System.Collections.Generic;
using BelteZo.Api.Dtos.ILOE;

namespace BelteZo.Api.Dtos
{
    /// <summary>
    /// Whether this device is the one bound to the user, with the videos that explain binding.
    /// </summary>
    public class DeviceIdValidationResponseDto
    {
        public string ValidationStatus { get; set; }
        public IReadOnlyList<ILOEVideoDto> DeviceBindingLoginVideos { get; set; }
        public IReadOnlyList<ILOEVideoDto> DeviceBindingCvvVideos { get; set; }
    }
}
