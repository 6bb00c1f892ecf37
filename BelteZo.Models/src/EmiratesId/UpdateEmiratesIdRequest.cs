/*
 * A plain data record of one identity document submission; it holds values only and checks none of
 * them.
 */
namespace BelteZo.Models.EmiratesId
{
    /// <summary>
    /// A new or renewed identity document: scanned data, uploaded file names and the face-match
    /// result.
    /// </summary>
    public class UpdateEmiratesIdRequest
    {
        /// <summary>
        /// ApplicationId is an int, so it is 0 when never set.
        /// </summary>
        public int ApplicationId { get; set; }
        public string UserId { get; set; }
        public string IdentificationType { get; set; }
        public string DocumentNumber { get; set; }
        public string CardNumber { get; set; }
        public string FullName { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string Gender { get; set; }
        /// <summary>
        /// The dates are strings, so their format is whatever the filling code writes; nothing here
        /// parses them.
        /// </summary>
        public string DateOfBirth { get; set; }
        public string ExpiryDate { get; set; }
        public string Nationality { get; set; }
        public string NationalityCode { get; set; }
        public string FrontScanFileName { get; set; }
        public string BackScanFileName { get; set; }
        public string SelfieFileName { get; set; }
        /// <summary>
        /// Each match percentage has its own flag for reaching the ideal level; the flag is stored
        /// separately and not derived from the percentage here.
        /// </summary>
        public decimal NameMatchPercentage { get; set; }
        public bool IsIdealNameMatchPercentage { get; set; }
        public decimal FaceMatchPercentage { get; set; }
        public bool IsIdealFaceMatchPercentage { get; set; }
        public string FaceMatchServiceReference { get; set; }
    }
}
