/*
 * Cell view model holding a requirement's text and a read-only index that is set once by its
 * constructor.
 */
using BelteZo.Base.ViewModels;

namespace BelteZo.Core.Modules.SalaryAdvance
{
    public class SalaryAdvanceRequirementCellViewModel : CellViewModelBase
    {
        public readonly int Index;

        public SalaryAdvanceRequirementCellViewModel(int index, string text)
        {
            Index = index;
            this.Text = text;
        }
    }
}
