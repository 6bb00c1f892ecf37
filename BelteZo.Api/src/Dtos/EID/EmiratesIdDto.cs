/*
 * Holds the fields read from an Emirates ID: number, holder name, nationality, birth date and
 * expiry.
 */
using System;

namespace BelteZo.Api.Dtos.EID
{
    public class EmiratesIdDto
    {
        public string IdNumber { get; set; }

        public DateTime ExpiryDate { get; set; }

        public string FullName { get; set; }

        public DateTime DateOfBirth { get; set; }

        public string Nationality { get; set; }
    }
}
