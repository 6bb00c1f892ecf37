/*
 * Response listing countries, each with codes, dialing code, name, default and popular flags and a
 * display order, on top of the base success and error fields.
 */
using System.Collections.Generic;

namespace BelteZo.Models.QuavoZo
{
    public class PhoneNumberCountryResponse : ValuePropsBaseQuavoZo
    {
        public IReadOnlyList<PhoneNumberCountryData> Data { get; set; }
    }

    public class PhoneNumberCountryData
    {
        public string Code { get; set; }
        public string Code3 { get; set; }
        public string IsdCode { get; set; }
        public string Name { get; set; }
        public bool IsDefault { get; set; }
        public bool IsPopular { get; set; }
        public int DisplayOrder { get; set; }
    }
}
