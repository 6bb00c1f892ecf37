/*
 * A nominee with a Guid id, name, relationship type id, country code, phone number and a list of
 * policy detail strings.
 */
using System;
using System.Collections.Generic;

namespace BelteZo.Models.QuavoZo
{
    public class NomineeDetails
    {
        public Guid Id { get; set; }
        public string Name { get; set; }
        public int RelationshipTypeId { get; set; }
        public string CountryCode { get; set; }
        public string PhoneNumber { get; set; }
        public IReadOnlyList<string> PolicyDetails { get; set; }
    }
}
