/*
 * Holds a corporate id and name, employee id, C3RegistrationId, city and PO box; CorporateId is a
 * string here, while salary advance requests use a long.
 */
namespace BelteZo.Api.Dtos.SignUp
{
    public class EmploymentDto
    {
        public string CorporateId { get; set; }
        public string CorporateName { get; set; }
        public string EmployeeId { get; set; }
        public int C3RegistrationId { get; set; }
        public string City { get; set; }
        public string PoBox { get; set; }
    }
}
