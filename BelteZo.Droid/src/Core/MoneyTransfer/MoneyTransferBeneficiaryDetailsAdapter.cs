/*
 * Feeds a RecyclerView from one of three lists: beneficiary input fields, accepted dropdown values
 * or navigation fields. The list that is set decides the row count and which view holder and
 * layout each row gets, so in practice only one list is non-null at a time. The first constructor
 * carries what input rows need (corridor, selected bank, field group) and the command fired when a
 * dropdown value is picked. The second carries only the command for navigation rows. Dispose drops
 * the lists and the context.
 */
namespace BelteZo.Droid.Core.MoneyTransfer
{
    using System.Collections.Generic;
    using AndroidX.RecyclerView.Widget;
    using BelteZo.Base.Commands;
    using BelteZo.Base.Services.Helpers;
    using BelteZo.Droid.Helpers;
    using BelteZo.Models;
    using BelteZo.Models.InputFields;
    using BelteZo.Models.MoneyTransfer;
    using BelteZo.Models.MoneyTransfer.MoneyTransferBankSearch;
    using Android.Content;
    using Android.Views;

    public class MoneyTransferBeneficiaryDetailsAdapter : RecyclerView.Adapter
    {
        private Context _context;
        private MoneyTransferBank _selectedBankDetails;
        private FieldGroup _fieldGroup;
        private Corridor _country;
        /// <summary>
        /// When true, the input row at position 0 is bound with a focus request, which its view
        /// holder uses to show the keyboard.
        /// </summary>
        private bool _focusFirstItem;
        private IReadOnlyList<InputDetail> _inputFields;
        private IReadOnlyList<NavigationField> _navigationFields;
        private List<DropdownOption> _acceptedValues;
        private readonly IAsyncCommand<DropdownOption> _selectAcceptingListItemCommand;
        private readonly IAsyncCommand<NavigationField> _selectNavigationOptionCommand;

        public IReadOnlyList<InputDetail> InputFields
        {
            set
            {
                // Each setter only swaps the reference and does not notify the RecyclerView, so
                // any refresh is left to the caller.
                if (_inputFields is not null)
                {
                    _inputFields = null;
                }
                _inputFields = value;
            }
        }

        public IReadOnlyList<NavigationField> NavigationFields
        {
            set
            {
                if (_navigationFields is not null)
                {
                    _navigationFields = null;
                }
                _navigationFields = value;
            }
        }

        public List<DropdownOption> AcceptedValues
        {
            set
            {
                if (_acceptedValues is not null)
                {
                    _acceptedValues = null;
                }
                _acceptedValues = value;
            }
        }

        public override int ItemCount
        {
            get
            {
                var count = 0;

                // Counts follow a fixed priority: input fields over accepted values over
                // navigation fields, and 0 when none is set. A non-null but empty accepted-values
                // list still wins here, so the count is 0 even if navigation fields are set.
                if (_inputFields is not null)
                {
                    count = _inputFields.Count;
                }
                else if (_acceptedValues is not null)
                {
                    count = _acceptedValues.Count;
                }
                else if (_navigationFields is not null)
                {
                    count = _navigationFields.Count;
                }

                return count;
            }
        }

        public MoneyTransferBeneficiaryDetailsAdapter(Context context, Corridor country, IAsyncCommand<DropdownOption> selectAcceptingListItemCommand, MoneyTransferBank selectedBankDetails, FieldGroup fieldGroup, bool focusFirstItem = true)
        {
            _context = context;
            _country = country;
            _selectAcceptingListItemCommand = selectAcceptingListItemCommand;
            _selectedBankDetails = selectedBankDetails;
            _fieldGroup = fieldGroup;
            _focusFirstItem = focusFirstItem;
        }

        public MoneyTransferBeneficiaryDetailsAdapter(Context context, IAsyncCommand<NavigationField> selectNavigationOptionCommand, bool focusFirstItem = true)
        {
            _context = context;
            _selectNavigationOptionCommand = selectNavigationOptionCommand;
            _focusFirstItem = focusFirstItem;
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            // The count is recomputed, but empty accepted and navigation lists are skipped, so a
            // non-empty navigation list is counted when accepted values is empty.
            var itemCount = 0;

            if (_inputFields is not null)
            {
                itemCount = _inputFields.Count;
            }
            else if (_acceptedValues is not null && _acceptedValues.Any())
            {
                itemCount = _acceptedValues.Count;
            }
            else if (_navigationFields is not null && _navigationFields.Any())
            {
                itemCount = _navigationFields.Count;
            }

            // Returns without binding when the position lies beyond the computed count, for
            // example count 3 and position 4.
            if (itemCount < position)
            {
                return;
            }

            // The holder type, chosen in OnCreateViewHolder, decides which list is indexed. Only
            // input rows get a focus request, and only at position 0 when _focusFirstItem is set.
            if (holder is MoneyTransferBeneficiaryDetailsViewHolder inputsHolder)
            {
                inputsHolder.BindData(_inputFields?[position], position == 0 && _focusFirstItem);
            }
            else if (holder is MoneyTransferBeneficiarySelectOptionViewHolder navigationSelectOptionHolder)
            {
                navigationSelectOptionHolder.BindData(_navigationFields?[position]);
            }
            else if (holder is MoneyTransferBeneficiaryDetailsListItemViewHolder acceptingListItemHolder)
            {
                acceptingListItemHolder.BindData(_acceptedValues?[position]);
            }
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            // Holder choice uses a different order from ItemCount: a non-empty accepted list
            // first, then a non-empty navigation list. Anything else, including input fields
            // alone, gets the input row layout. viewType is not consulted, so every row created in
            // one pass gets the same holder kind.
            if (_acceptedValues != null && _acceptedValues.Any())
            {
                var acceptingListItemsView = LayoutInflater.From(_context)?.Inflate(Resource.Layout.view_list_item, parent, false);
                return new MoneyTransferBeneficiaryDetailsListItemViewHolder(_context, acceptingListItemsView!, _selectAcceptingListItemCommand);
            }
            else if (_navigationFields != null && _navigationFields.Any())
            {
                var selectOptionsView = LayoutInflater.From(_context)?.Inflate(Resource.Layout.view_money_transfer_confirm_item, parent, false);
                return new MoneyTransferBeneficiarySelectOptionViewHolder(_context, selectOptionsView!, _selectNavigationOptionCommand);
            }
            else
            {
                var inputsView = LayoutInflater.From(_context)?.Inflate(Resource.Layout.view_money_transfer_beneficiary_details_item, parent, false);
                return new MoneyTransferBeneficiaryDetailsViewHolder(_context, inputsView!, _country, _selectedBankDetails, _fieldGroup);
            }
        }

        protected override void Dispose(bool disposing)
        {
            // Managed cleanup runs only when disposing is true. The accepted-values list is also
            // emptied in place, which empties it for anyone else holding the same list object.
            if (disposing)
            {
                _inputFields = null;

                if (_acceptedValues is not null)
                {
                    _acceptedValues.Clear();
                    _acceptedValues = null;
                }

                if (_navigationFields is not null)
                {
                    _navigationFields = null;
                }
                _context = null;
            }
            base.Dispose(disposing);
        }
    }
}
