/*
 * Identifies a payslip by its salary month and year, as numbers.
 */
namespace BelteZo.Api.Dtos
{
    public class PayslipDto
    {
        public int SalaryMonth { get; set; }

        public int SalaryYear { get; set; }
    }
}
