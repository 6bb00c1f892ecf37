/*
 * Pairs one money transfer recipient with its resolved country name for a row of the edit list.
 * Both are set once, and the name may be null.
 */
using BelteZo.Base.ViewModels;
using BelteZo.Models.MoneyTransfer;

namespace BelteZo.Core.Modules.EditBeneficiaries
{
    public class EditBeneficiaryCellViewModel : CellViewModelBase
    {
        public readonly string CountryName;

        public readonly MoneyTransferBeneficiary Beneficiary;

        public EditBeneficiaryCellViewModel(MoneyTransferBeneficiary beneficiary, string countryName)
        {
            Beneficiary = beneficiary;
            CountryName = countryName;
        }
    }
}
