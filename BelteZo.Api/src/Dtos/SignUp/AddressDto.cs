/*
 * Holds a primary and secondary address line plus a numeric city id.
 */
using BelteZo.Models.Attributes;
using Newtonsoft.Json;

namespace BelteZo.Api.Dtos.SignUp
{
    public class AddressDto
    {
        public string PrimaryAddress { get; set; }
        public string SecondaryAddress { get; set; }
        public int CityId { get; set; }
    }
}
