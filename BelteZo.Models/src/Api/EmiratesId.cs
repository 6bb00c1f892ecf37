/*
 * Fields of an Emirates ID card: number, expiry, full name, date of birth and nationality, with
 * both dates as non-nullable DateTime values.
 */
using System;
using BelteZo.Models.Attributes;

namespace BelteZo.Models.Api
{
    [Preserve(AllMembers = true)]
    public class EmiratesId
    {
        public string IdNumber { get; set; }
        public DateTime ExpiryDate { get; set; }
        public string FullName { get; set; }
        public DateTime DateOfBirth { get; set; }
        public string Nationality { get; set; }
    }
}
