/*
 * Returns a validation status string with two video lists, one for login and one for CVV, each
 * null until it is set.
 */
using System.Collections.Generic;
using BelteZo.Models.Attributes;

namespace BelteZo.Models.User
{
    public class DeviceIdValidationResponse
    {
        public string ValidationStatus { get; set; }
        public IReadOnlyList<VideoDetails> DeviceBindingLoginVideos { get; set; }
        public IReadOnlyList<VideoDetails> DeviceBindingCvvVideos { get; set; }
    }
}
