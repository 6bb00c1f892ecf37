/*
 * Pairs a payslip with a flag marking its year's first row.
 */
using BelteZo.Models.HR;

namespace BelteZo.Core.Modules.HR.Payslips
{
    public class PayslipCellViewModel
    {
        public Payslip Payslip { get; set; }

        public bool IsFirstInYear { get; set; }
    }
}
