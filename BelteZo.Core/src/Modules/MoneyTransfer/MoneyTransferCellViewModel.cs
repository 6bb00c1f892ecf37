using BelteZo.Base.ViewModels;

namespace BelteZo.Core.Modules.MoneyTransfer
{
    /// <summary>
    /// List cell for one past money transfer.
    /// </summary>
    public class MoneyTransferCellViewModel : CellViewModelBase<BelteZo.Models.MoneyTransfer.MoneyTransfer>
    {
        /// <summary>
        /// Marks the first transfer of its month, which shows the month heading.
        /// </summary>
        public bool IsFirstTransferInMonth { get; set; }

        public bool IsCashPickup { get; set; }
    }
}
