/*
 * A leave list cell holding a Leave and a settable first-transfer-in-month flag.
 */
using BelteZo.Base.ViewModels;
using BelteZo.Models.HR.LeaveManagement;

namespace BelteZo.Core.Modules.HR.LeaveManagement
{
    public class LeaveRequestViewModel : CellViewModelBase<Leave>
    {
        public bool IsFirstTransferInMonth { get; set; }
    }
}
