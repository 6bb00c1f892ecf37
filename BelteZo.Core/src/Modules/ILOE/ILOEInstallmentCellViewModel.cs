/*
 * Pairs one policy installment with the pay-now command for a single list cell. The installment
 * property raises change notification through Set, so a bound cell refreshes when it is replaced.
 * The command is passed in by the creator and receives an installment as its argument.
 */
using BelteZo.Base.Commands;
using BelteZo.Base.ViewModels;
using BelteZo.Models.ILOE;
using BelteZo.Models.ILOE.ILOEOld;

namespace BelteZo.Core.Modules.ILOE
{
    public class ILOEInstallmentCellViewModel : CellViewModelBase
    {
        private ILOEPolicyInstallment _installment;
        public IAsyncCommand<ILOEPolicyInstallment> PayNowCommandAsync;

        public ILOEPolicyInstallment Installment
        {
            get => _installment;
            // Set raises PropertyChanged, so a cell already shown updates when a new installment
            // object is assigned.
            set => Set(ref _installment, value);
        }

        public ILOEInstallmentCellViewModel(ILOEPolicyInstallment installment, IAsyncCommand<ILOEPolicyInstallment> payNowCommandAsync)
        {
            Installment = installment;
            PayNowCommandAsync = payNowCommandAsync;
        }
    }
}
