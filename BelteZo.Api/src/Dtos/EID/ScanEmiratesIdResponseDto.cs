/*
 * Carries the fields read from a scanned identity document as plain strings, together with the
 * server's verdicts on validity, expiry, eligibility and name match.
 */
namespace BelteZo.Api.Dtos.EID
{
    /// <summary>
    /// Data read from a scanned identity document, with how well its name matches the user's.
    /// </summary>
    public class ScanEmiratesIdResponseDto
    {
        public string DocumentNumber { get; set; }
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
        /// <summary>
        /// Score of the name match; IsIdealNameMatchPercentage is a separate flag saying whether
        /// the score is good enough, so no threshold is kept in this class.
        /// </summary>
        public decimal NameMatchPercentage { get; set; }
        public bool IsIdealNameMatchPercentage { get; set; }
        public bool RedirectToPassportFlow { get; set; }
    }
}
