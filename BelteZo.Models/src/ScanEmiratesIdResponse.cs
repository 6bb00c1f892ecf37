/*
 * Carries identity document results: identity fields as strings, separate validity and expiry
 * flags, eligibility text, a name match score with its own ideal flag, and a passport redirect
 * flag.
 */
using BelteZo.Models.Attributes;

namespace BelteZo.Models
{
    [Preserve(AllMembers = true)]
    public class ScanEmiratesIdResponse
    {
        public string DocumentNumber { get; set; }
        /// <summary>
        /// ExpiryDate and DateOfBirth are plain strings, and their format is not fixed here.
        /// </summary>
        public string ExpiryDate { get; set; }
        public string FullName { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string Gender { get; set; }
        public string DateOfBirth { get; set; }
        public string Nationality { get; set; }
        public string NationalityCode { get; set; }
        public string CardNumber { get; set; }
        public bool IsValid { get; set; }
        public bool IsExpired { get; set; }
        public string Eligibility { get; set; }
        public decimal NameMatchPercentage { get; set; }
        public bool IsIdealNameMatchPercentage { get; set; }
        public bool RedirectToPassportFlow { get; set; }
    }
}
