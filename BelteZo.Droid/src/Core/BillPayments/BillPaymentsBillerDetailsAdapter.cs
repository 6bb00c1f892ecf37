/*
 * Builds a form of editable fields for entering biller details, one row per InputDetail. The
 * adapter uses each position as its own view type, so every row gets a dedicated holder. That
 * holder's phone-number flag is fixed at creation by comparing the view type with
 * phoneNumberFieldIndex. On bind, the first row is marked to open the keyboard, and the holder
 * configures its TextInputLayoutEx from the detail. Each text change writes the trimmed text back
 * into detail.Value and calls detail.Listener. The InputDetail objects are therefore shared state:
 * the form edits them in place, and a rebind shows their current Value.
 */
using System.Collections.Generic;
using Android.Content;
using AndroidX.RecyclerView.Widget;
using Android.Views;
using BelteZo.Droid.Controls;
using BelteZo.Droid.Helpers;
using BelteZo.Droid.Base;
using BelteZo.Models;
using BelteZo.Localization;
using BelteZo.Core.Helpers.MoneyTransfer;
using BelteZo.Models.Api;
using Android.Widget;
using AndroidX.AppCompat.Widget;
using Android.Runtime;
using BelteZo.Base.Services.Helpers;

namespace BelteZo.Droid.Core.BillPayments
{
    public class BillPaymentsBillerDetailsAdapter : RecyclerView.Adapter
    {
        #region Private Members
        private Context _context;
        private IReadOnlyList<InputDetail> _inputDetails;
        /// <summary>
        /// Row index whose holder shows the country prefix and flag; it is compared against the
        /// view type, which equals the position.
        /// </summary>
        private int _phoneNumberFieldIndex;
        private Country _country;
        #endregion

        #region Public Implementation
        public override int ItemCount => _inputDetails?.Count ?? 0;

        public BillPaymentsBillerDetailsAdapter(
            Context context,
            IReadOnlyList<InputDetail> inputDetails,
            int phoneNumberFieldIndex,
            Country country)
        {
            _context = context;
            _inputDetails = inputDetails;
            _phoneNumberFieldIndex = phoneNumberFieldIndex;
            _country = country;
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            var itemsCount = _inputDetails?.Count ?? 0;
            // Positions beyond the item count skip binding.
            if (itemsCount < position)
                return;

            // Only position 0 asks for focus, so the keyboard opens for the first field.
            if (holder is BillPaymentsBillerDetailsViewHolder viewHolder)
                viewHolder.BindData(_inputDetails?[position], position == 0);
        }

        /// <summary>
        /// Returning the position gives each row its own view type. RecyclerView therefore recycles
        /// a holder only back into the same row, and the phone-number flag chosen in
        /// OnCreateViewHolder stays correct.
        /// </summary>
        public override int GetItemViewType(int position)
        {
            return position;
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            var view = LayoutInflater.From(_context)?.Inflate(Resource.Layout.BillPaymentsBillerDetailsItemCell, parent, false);
            // Because viewType equals the position, this is true only for the row at
            // phoneNumberFieldIndex; if no row has that index, every holder is a plain field.
            return new BillPaymentsBillerDetailsViewHolder(_context, view, viewType == _phoneNumberFieldIndex, _country);
        }

        protected override void Dispose(bool disposing)
        {
            if(disposing)
            {
                _inputDetails = null;
                _context = null;
            }

            base.Dispose(disposing);
        }
        #endregion
    }

    public class BillPaymentsBillerDetailsViewHolder : ViewHolderBase
    {
        #region Private Members
        private TextInputLayoutEx _editText;

        private Context _context;

        private bool _isPhoneNumber;
        private Country _country;

        private LinearLayout _countryLayout;
        private AppCompatImageView _countryFlagImageView;
        private TextView _countryPrefix;

        private bool _isFocused;
        #endregion

        #region Public Implementation
        public BillPaymentsBillerDetailsViewHolder(
            Context context,
            View itemView,
            bool isPhoneNumber,
            Country country) : base(itemView)
        {
            _context = context;
            _isPhoneNumber = isPhoneNumber;
            _country = country;
        }

        public void BindData(object data, bool requestFocus)
        {       
            // Stored before the base bind, so the flag is already in place for any setup that bind
            // triggers.
            _isFocused = requestFocus;

            base.BindData(data);
        }
        #endregion

        #region Base Override
        protected override void FindControls(View view)
        {
            base.FindControls(view);

            _editText = view.FindViewById<TextInputLayoutEx>(Resource.Id.editText);
            
            _countryLayout = view.FindViewById<LinearLayout>(Resource.Id.country_code_linearLayout);

            _countryFlagImageView = view.FindViewById<AppCompatImageView>(Resource.Id.countryFlag_imageView);

            _countryPrefix = view.FindViewById<TextView>(Resource.Id.phone_prefix);
        }

        protected override void SetupControls()
        {
            base.SetupControls();

            if (Data is InputDetail detail)
            {
                SetupEditText(detail);
            }
             
            // The country row is configured only for the phone-number holder and only when a
            // country was supplied; otherwise the layout keeps its default visibility.
            if (_isPhoneNumber && _country != null)
            {
                UIHelpers.SetVisible(_countryLayout, _isPhoneNumber, false);
                // The prefix is a plus sign followed by the ISD code, so an IsdCode of 44 shows
                // "+44".
                UIHelpers.SetText(_countryPrefix, $"+{ _country?.IsdCode }");
                var resourceId = ResourceHelpers.GetCountryFlagResourceId(_context, _country?.Code2);
                ImageHelpers.SetImageResourceEx(_countryFlagImageView, _context, resourceId);
            }
        }

        private void SetupEditText(InputDetail detail)
        {
            if (detail is null || _editText is null)
                return;

            // Only numeric fields change the input type; other digit types keep the layout's
            // default.
            if (detail.DigitType == InputFieldDigitType.Numeric)
            {
                _editText.SetInputType(Android.Text.InputTypes.ClassNumber);
            }

            _editText.SetIsMandatory(detail.IsMandatory);

            // With no mapped hint for the type, the raw Type string becomes the hint.
            var hint = MoneyTransferHelpers.GetHint(detail.Type);
            if (string.IsNullOrEmpty(hint))
                hint = detail.Type;

            _editText.SetHint(hint);

            // Likewise, the focused hint falls back to the detail's Placeholder.
            var hintWhenFocused = MoneyTransferHelpers.GetHintWhenFocused(detail);
            if (string.IsNullOrEmpty(hintWhenFocused))
                hintWhenFocused = detail.Placeholder;

            _editText.SetHintWhenFocused(hintWhenFocused);

            // ExactLength is used when it has a value; otherwise MaxLength caps the input.
            _editText.SetMaxLength(detail?.ExactLength ?? detail.MaxLength);
            var prefix = new NonEditableText() { Value = detail.Prefix };

            _editText.SetPrefix(prefix);
            // The IBAN and IFSCCode types pass true as the second argument to SetDigitType; every
            // other type passes false.
            var hasReadOnlyStyle = detail.Type.EqualsCI("IBAN");
            var hasDigitStyle = detail.Type.EqualsCI("IFSCCode");
            _editText.SetDigitType(detail.DigitType, hasReadOnlyStyle || hasDigitStyle);
            // Restores the stored value, which OnEditTextChanged keeps current, so a rebound row
            // shows what was typed.
            _editText.SetText(detail.Value);
            if (_isFocused)
            {
                _editText?.ShowKeyboard();
            }
        }

        protected override void SubscribeToViewEvents()
        {
            base.SubscribeToViewEvents();

            if (Data is InputDetail detail)
            {
                // Subscribing needs both a bound detail and an inner EditText.
                // UnsubscribeFromViewEvents checks the same conditions, so each += is matched by a
                // -=.
                if (_editText?.EditText is not null)
                {
                    _editText.SubscribeToViewEvents();
                    _editText.TextChanged += OnEditTextChanged;
                }
            }
        }

        protected override void UnsubscribeFromViewEvents()
        {
            if (Data is InputDetail detail)
            {
                if (_editText?.EditText is not null)
                {
                    _editText.TextChanged -= OnEditTextChanged;
                    _editText.UnsubscribeFromViewEvents();
                }
            }

            base.UnsubscribeFromViewEvents();
        }

        protected override void ClearControls()
        {
            base.ClearControls();
            _editText?.ClearText();
        }

        protected override void Cleanup()
        {
            _editText = null;
            base.Cleanup();
        }
        #endregion

        #region Private Helpers
        private void OnEditTextChanged(object sender, string e)
        {
            if (Data is InputDetail detail)
            {
                // Text is trimmed before it is stored, so " 1234 " is saved as "1234"; a missing
                // EditText or missing text stores an empty string.
                var newValue = _editText?.EditText?.Text?.Trim() ?? string.Empty;
                detail.Value = newValue;
                // The listener is told after Value is updated, so it reads the new value from the
                // detail it receives.
                detail.Listener?.OnValueChanged(detail);
            }
        }
        #endregion
    }
}
