/*
 * Binds one beneficiary input field to a TextInputLayoutEx row, taking input type, length, hints,
 * filters and starting text from the InputDetail. Phone fields also show the corridor's dialing
 * prefix and flag. Account fields show the selected bank's logo, name and account-length rule.
 * Typed text flows back by writing InputDetail.Value and calling the detail's listener, through
 * OnEditTextChanged or, for decimal fields, through an InputMask that calls OnMaskedValueChanged.
 * SubscribeToViewEvents attaches the watchers and filters, and UnsubscribeFromViewEvents removes
 * them.
 */
namespace BelteZo.Droid.Core.MoneyTransfer
{
    using System;
    using System.Linq;
    using BelteZo.Core.Helpers.MoneyTransfer;
    using BelteZo.Base.Services.Helpers;
    using BelteZo.Droid.Base;
    using BelteZo.Droid.Controls;
    using BelteZo.Droid.Controls.InputFilters;
    using BelteZo.Droid.Helpers;
    using BelteZo.Localization;
    using BelteZo.Models;
    using BelteZo.Models.InputFields;
    using BelteZo.Models.MoneyTransfer;
    using BelteZo.Models.MoneyTransfer.MoneyTransferBankSearch;
    using AndroidX.AppCompat.Widget;
    using Android.Content;
    using Android.Text;
    using Android.Views;
    using Android.Widget;

    public class MoneyTransferBeneficiaryDetailsViewHolder : ViewHolderBase, IInputMaskListener
    {
        private TextInputLayoutEx _editText;
        private LinearLayout _countryLayout;
        private LinearLayout _bankNameDetailsLayout;
        private TextView _validationMessageTextView;
        private AppCompatImageView _countryFlagImageView;
        private TextView _countryPrefix;
        private Context _context;
        private Corridor _country;
        /// <summary>
        /// Set from the adapter's focus request; SetupEditText shows the keyboard when it is true.
        /// </summary>
        private bool _isFocused;
        private MoneyTransferBank _selectedBankDetails;
        private AppCompatImageView _bankImageView;
        private TextView _bankNameTextView;
        private FieldGroup _fieldGroup;
        private InputMask _inputMask;
        private readonly string _accountNumberKey = "Account_Number";
        private bool _isRunning;
        /// <summary>
        /// Updated before each edit by EditText_BeforeTextChanged; true when the edit removes more
        /// characters than it adds.
        /// </summary>
        private bool _isDeleting;
        /// <summary>
        /// True when the bound field code is IBAN and the field uses the decimal mask; the country
        /// is not checked when it is set.
        /// </summary>
        private bool _isPakistanIBAN;
        private string _mask;
        private string[] _maskCharsToRemove;

        public MoneyTransferBeneficiaryDetailsViewHolder(Context context, View itemView, Corridor country, MoneyTransferBank selectedBankDetails, FieldGroup fieldGroup)
            : base(itemView)
        {
            _context = context;
            _country = country;
            _fieldGroup = fieldGroup;
            _selectedBankDetails = selectedBankDetails;
        }

        public void BindData(object data, bool requestFocus)
        {
            // Stored before binding, so the flag already holds this row's request when
            // SetupEditText reads it.
            _isFocused = requestFocus;
            BindData(data);
        }

        protected override void FindControls(View view)
        {
            base.FindControls(view);
            _editText = view.FindViewById<TextInputLayoutEx>(Resource.Id.editText);
            _countryLayout = view.FindViewById<LinearLayout>(Resource.Id.countryLayout);
            _countryFlagImageView = view.FindViewById<AppCompatImageView>(Resource.Id.countryFlagImageView);
            _countryPrefix = view.FindViewById<TextView>(Resource.Id.countryPrefix);
            _bankNameDetailsLayout = view.FindViewById<LinearLayout>(Resource.Id.bankNameDetailsLayout);
            _validationMessageTextView = view.FindViewById<TextView>(Resource.Id.validationMessageTextView);
            _bankImageView = view.FindViewById<AppCompatImageView>(Resource.Id.bankImageView);
            _bankNameTextView = view.FindViewById<TextView>(Resource.Id.bankNameTextView);
        }

        protected override void SetupControls()
        {
            base.SetupControls();
            // Both optional sections are hidden first because the row view may be reused. They are
            // turned on again only in the phone or bank-account cases below.
            _validationMessageTextView?.SetVisible(false);
            _bankNameDetailsLayout?.SetVisible(false);
            if (Data is InputDetail detail)
            {
                SetupEditText(detail);
                // PhoneNumber is matched case-sensitively, unlike the account codes below, which
                // use EqualsCI.
                if (detail.FieldCode.Equals("PhoneNumber") && _country != null)
                {
                    _countryLayout?.SetVisible(true);

                    if (!string.IsNullOrWhiteSpace(_country?.IsdCode))
                    {
                        _countryPrefix?.SetText(_country?.IsdCode ?? "");

                    }

                    // Code2 picks the flag drawable; a null Code2 becomes an empty string before
                    // the lookup.
                    var flagResourceId = ResourceHelpers.GetCountryFlagResourceId(_context, _country?.Code2 ?? string.Empty);
                    _countryFlagImageView?.SetImageResourceEx(_context, flagResourceId);
                }

                // Bank details appear only when a bank with a non-blank name is selected and the
                // field code is AccountNumber or AccountNumberOrIBAN, compared ignoring case.
                if (!string.IsNullOrWhiteSpace(_selectedBankDetails?.Name) && !string.IsNullOrWhiteSpace(detail.FieldCode))
                {
                    if (detail.FieldCode.EqualsCI("AccountNumber") || detail.FieldCode.EqualsCI("AccountNumberOrIBAN"))
                    {
                        SetupBankDetails();
                    }
                }
            }
        }

        private void SetupBankDetails()
        {
            _bankNameDetailsLayout?.SetVisible(true);

            // A non-blank logo URL is loaded as a remote image; otherwise the generic bank
            // drawable is used.
            if (string.IsNullOrWhiteSpace(_selectedBankDetails.LogoUrl).Equals(false))
            {
                _bankImageView?.SetImageResourceEx(_context, _selectedBankDetails.LogoUrl, ImageUrlTypes.Url);
            }
            else
            {
                _bankImageView?.SetImageResourceEx(_context, Resource.Drawable.ic_bank);
            }

            if (!string.IsNullOrWhiteSpace(_selectedBankDetails.Name))
            {
                _bankNameTextView?.SetText(_selectedBankDetails.Name);
            }
            else
            {
                _bankNameDetailsLayout?.SetVisible(false);
            }

            string formattedAccountNumberLimit = string.Empty;

            // The message under the field comes from the bank's account number limits, and with no
            // limits it stays hidden. A Pakistan corridor with an AccountNumberOrIBAN field always
            // gets its fixed range message, whatever the limit type.
            if (_selectedBankDetails is not null && _selectedBankDetails.AccountNumberLimits.Any())
            {
                var data = Data as InputDetail;
                if (data is not null && _country?.Code2.EqualsCI("PK") == true && data.FieldCode.EqualsCI("AccountNumberOrIBAN"))
                {
                    _validationMessageTextView?.SetVisible(true);
                    _validationMessageTextView?.SetText(LocalizationHelpers.GetString("MoneyTransfer_AccountRangeValidation_Pak"));
                }
                else if (_selectedBankDetails.AccountNumberLengthLimitType is AccountNumberLengthLimitType.Exact)
                {
                    _validationMessageTextView?.SetVisible(true);

                    // Exact limits with several allowed lengths are joined with commas, for
                    // example limits 10 and 12 give "10, 12". A single limit is inserted on its
                    // own.
                    if (_selectedBankDetails.AccountNumberLimits.Any() && _selectedBankDetails.AccountNumberLimits.Count > 1)
                    {
                        formattedAccountNumberLimit = string.Join(", ", _selectedBankDetails.AccountNumberLimits);

                        _validationMessageTextView?.SetText(string.Format(LocalizationHelpers.GetString("MoneyTransfer_AccountNumberValidation"), formattedAccountNumberLimit));
                    }
                    else if (_selectedBankDetails.AccountNumberLimits.Any() && _selectedBankDetails.AccountNumberLimits.Count == 1)
                    {
                        formattedAccountNumberLimit = _selectedBankDetails.AccountNumberLimits.First();

                        _validationMessageTextView?.SetText(string.Format(LocalizationHelpers.GetString("MoneyTransfer_AccountSingleNumberValidation"), formattedAccountNumberLimit));
                    }
                }
                else if (_selectedBankDetails.AccountNumberLengthLimitType is AccountNumberLengthLimitType.Range)
                {
                    _validationMessageTextView?.SetVisible(true);

                    // A range joins all limits with a dash into the range message, for example 8
                    // and 16 give "8 - 16".
                    formattedAccountNumberLimit = string.Join(" - ", _selectedBankDetails.AccountNumberLimits);

                    _validationMessageTextView?.SetText(string.Format(LocalizationHelpers.GetString("MoneyTransfer_AccountRangeValidation"), formattedAccountNumberLimit));
                }
            }
        }

        private void SetupEditText(InputDetail detail)
        {
            int numberOfSpacesRequired = 0;
            if (detail == null || _editText == null)
            {
                return;
            }

            // Numeric fields get a number keyboard. Decimal fields other than AccountNumberOrIBAN
            // get the phone keyboard, and AccountNumberOrIBAN keeps whatever input type is already
            // set.
            if (detail.DigitType == InputFieldDigitType.Numeric)
            {
                _editText.SetInputType(InputTypes.ClassNumber);
            }
            else if (detail.DigitType == InputFieldDigitType.Decimal && !detail.FieldCode.EqualsCI("AccountNumberOrIBAN"))
            {
                _editText.SetInputType(InputTypes.ClassPhone);
            }

            // set field mandatory or not
            _editText.SetIsMandatory(detail.IsMandatory);

            if (!string.IsNullOrWhiteSpace(detail.FieldCode) && (detail.FieldCode.Equals("AccountNumber") || detail.FieldCode.EqualsCI("AccountNumberOrIBAN")))
            {
                // Account fields leave room for the separator spaces added every four characters:
                // (MaxLength - 1) / 4 spaces. For example, MaxLength 16 gives 3 spaces and a limit
                // of 19, and MaxLength 17 gives 4 spaces and 21.
                numberOfSpacesRequired = (detail.MaxLength - 1) / 4;

                var reqLength = detail.MaxLength + numberOfSpacesRequired;
                _editText.SetMaxLength(reqLength);
            }
            else if (!string.IsNullOrWhiteSpace(detail.FieldCode) && !detail.FieldCode.Equals("AccountNumber"))
            {
                // Other fields prefer ExactLength and fall back to MaxLength when it is null.
                _editText.SetMaxLength(detail?.ExactLength ?? detail.MaxLength);
            }

            _editText.SetHint(detail.Name);

            // A focused hint from the helper takes precedence; an empty one falls back to the
            // field's Placeholder.
            var placeholderText = MoneyTransferHelpers.GetHintWhenFocused(detail);
            if (string.IsNullOrEmpty(placeholderText))
            {
                placeholderText = detail.Placeholder;
            }

            _editText.SetHintWhenFocused(placeholderText);

            UIHelpers.AddFilters(_editText.EditText, new AlphaNumericInputFilter());

            // IFSC and AccountNumberOrIBAN codes are forced to capitals on top of the alphanumeric
            // filter.
            if (!string.IsNullOrWhiteSpace(detail.FieldCode) && (detail.FieldCode.EqualsCI("IFSC") || detail.FieldCode.EqualsCI("AccountNumberOrIBAN")))
            {
                UIHelpers.AddFilters(_editText.EditText, new InputFilterAllCaps());
            }

            var prefixNonEditableText = new NonEditableText
            {
                Value = detail.Prefix
            };
            _editText.SetPrefix(prefixNonEditableText);
            _editText.SetDigitType(detail.DigitType, detail.ForceUppercase);

            if (!string.IsNullOrWhiteSpace(detail.FieldCode))
            {
                if (detail.FieldCode.Equals("FirstName") ||
                    detail.FieldCode.Equals("MiddleName") ||
                    detail.FieldCode.Equals("LastName"))
                {
                    UIHelpers.AddFilters(_editText.EditText, new AlphaLatinInputFilter());
                }
            }

            // An IBAN field always starts with "PK": a blank value, or one not starting with it
            // (ignoring case), is replaced by "PK" alone. This also changes the model's Value.
            if (detail.FieldCode.Equals("IBAN"))
            {
                if (string.IsNullOrWhiteSpace(detail.Value) || !detail.Value.StartsWithCI("PK"))
                {
                    detail.Value = "PK";
                }
            }

            _editText.SetText(detail.Value);
            // The cursor goes after the existing text so typing continues at the end.
            _editText.EditText.SetSelection(_editText.EditText.Text.Length);

            if (string.IsNullOrWhiteSpace(detail.Value).Equals(false))
            {
                // Stored account numbers are regrouped into blocks of four with spaces, matching
                // the mask. For example, "1234567890" becomes "1234 5678 90", while a length that
                // is a multiple of four, such as "12345678", ends with a trailing space.
                if (detail.FieldCode.Equals("AccountNumber") || detail.FieldCode.Equals("AccountNumberOrIBAN"))
                {
                    var accNumber = detail.Value;
                    var accNumberFormatted = string.Empty;
                    var loopCounter = 4;

                    for (int i = 0; i < accNumber.Length; i += loopCounter)
                    {
                        if ((i + loopCounter) > accNumber.Length)
                        {
                            loopCounter = accNumber.Length - i;
                            accNumberFormatted = accNumberFormatted + accNumber.Substring(i, loopCounter);
                        }
                        else
                        {
                            accNumberFormatted = accNumberFormatted + accNumber.Substring(i, loopCounter) + " ";
                        }
                    }

                    _editText.EditText.Text = accNumberFormatted;
                    _editText.EditText.SetSelection(_editText.EditText.Length());
                }
            }

            // The keyboard is requested only for the row bound with a focus request.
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

                if (_editText?.EditText != null)
                {
                    // Fields other than the account codes get an empty mask unless the Pakistan
                    // rule below applies; only a space is listed as a character to strip.
                    var mask = string.Empty;
                    var maskCharsToRemove = new[] { " " };

                    if (!string.IsNullOrWhiteSpace(detail.FieldCode))
                    {
                        // Thirteen groups of four allow up to 52 digits. A Pakistan corridor then
                        // overrides this with a seven-group mask, 28 characters, for account and
                        // IBAN fields.
                        if (detail.FieldCode.Equals("AccountNumber") || detail.FieldCode.Equals("AccountNumberOrIBAN"))
                        {
                            mask = "#### #### #### #### #### #### #### #### #### #### #### #### ####";
                        }
                    }

                    // A Pakistan corridor swaps in the shorter mask for account fields (those that
                    // got a mask above) and for IBAN fields, compared ignoring case.
                    if ((_country?.Code2.Equals("PK") ?? false) && (!string.IsNullOrEmpty(mask) || string.Equals(detail.FieldCode, "IBAN", StringComparison.OrdinalIgnoreCase)))
                    {
                        mask = "#### #### #### #### #### #### ####";
                    }

                    _mask = mask;
                    _maskCharsToRemove = maskCharsToRemove;

                    _editText.SubscribeToViewEvents();

                    // Decimal fields route text through the InputMask watcher, which reports
                    // through OnMaskedValueChanged, and they track deletions for the IBAN prefix
                    // logic. Other fields use the layout's TextChanged event and
                    // OnEditTextChanged.
                    if (detail.DigitType == InputFieldDigitType.Decimal)
                    {
                        var isIBAN = !string.IsNullOrWhiteSpace(detail.FieldCode) && detail.FieldCode.EqualsCI("IBAN");

                        _inputMask = new InputMask(mask, this, isIBAN, maskCharsToRemove);
                        _isPakistanIBAN = isIBAN;

                        _editText.EditText.AddTextChangedListener(_inputMask);
                        _editText.EditText.BeforeTextChanged += EditText_BeforeTextChanged;
                    }
                    else
                    {
                        _editText.TextChanged += OnEditTextChanged;
                    }

                    // This matches only the exact AccountNumber code, not AccountNumberOrIBAN.
                    // Outside Nepal the field gets a numeric masked filter instead of the mask
                    // swap.
                    if (!string.IsNullOrWhiteSpace(detail.FieldCode) && detail.FieldCode.Equals("AccountNumber"))
                    {
                        if (detail.CountryCode2.EqualsCI("NP"))
                        {
                            // For Nepal, the mask watcher is replaced by one that uses the field's
                            // own mask characters and does not remove the prefix.
                            if (_inputMask != null)
                            {
                                _editText.EditText.RemoveTextChangedListener(_inputMask);
                            }

                            _inputMask = new InputMask(mask, this, false, detail?.MaskCharacters);
                            _editText.EditText.AddTextChangedListener(_inputMask);

                            UIHelpers.AddFilters(_editText.EditText, new AlphaNumericInputFilter());
                        }
                        else
                        {
                            UIHelpers.AddFilters(_editText.EditText, new NumericMaskedInputFilter());
                        }
                    }

                    if (!string.IsNullOrWhiteSpace(detail.FieldCode))
                    {
                        if (detail.FieldCode.Equals("FirstName") ||
                            detail.FieldCode.Equals("MiddleName") ||
                            detail.FieldCode.Equals("LastName"))
                        {
                            UIHelpers.AddFilters(_editText.EditText, new AlphaLatinInputFilter());
                        }
                    }
                }
            }
        }

        private void EditText_BeforeTextChanged(object sender, TextChangedEventArgs e)
        {
            // A backspace over one character has BeforeCount 1 and AfterCount 0, so it counts as
            // deleting; typing one character gives 0 and 1.
            _isDeleting = e.BeforeCount > e.AfterCount;
        }

        protected override void UnsubscribeFromViewEvents()
        {
            if (Data is InputDetail detail)
            {
                if (_editText?.EditText != null)
                {
                    // Mirrors SubscribeToViewEvents by detaching the mask watcher and deletion
                    // tracker. All input filters are wiped for account and name fields, so filters
                    // added on the next bind do not stack on the old ones.
                    if (_inputMask != null)
                    {
                        _editText.EditText.RemoveTextChangedListener(_inputMask);
                    }

                    _editText.EditText.BeforeTextChanged -= this.EditText_BeforeTextChanged;

                    if (detail.FieldCode.Equals("AccountNumber") || detail.FieldCode.Equals("AccountNumberOrIBAN"))
                    {
                        _editText.EditText.SetFilters(new IInputFilter[0]);
                    }

                    if (detail.FieldCode.EqualsCI("FirstName") ||
                        detail.FieldCode.EqualsCI("MiddleName") ||
                        detail.FieldCode.EqualsCI("LastName"))
                    {
                        _editText.EditText.SetFilters(new IInputFilter[0]);
                    }
                }
            }

            _editText.TextChanged -= OnEditTextChanged;
            _editText.UnsubscribeFromViewEvents();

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

        void OnEditTextChanged(object sender, string e)
        {
            if (Data is InputDetail detail)
            {
                // The text is trimmed before it is stored, so leading or trailing spaces never
                // reach the model from this path.
                var value = _editText?.EditText?.Text?.Trim() ?? string.Empty;
                detail.Value = value;
                detail.Listener?.OnValueChanged(detail);
            }
        }

        public void OnMaskedValueChanged(string value)
        {
            // While deleting in a Pakistan IBAN, if the text falls below two characters, "PK" is
            // put back, the cursor moves to the end, and that value is not passed on.
            if (_isDeleting && _isPakistanIBAN)
            {
                var Prefix = "PK";

                if ((value?.ToString().Length ?? 0) < Prefix.Length)
                {

                    if (value.ToString() != Prefix.Trim())
                        _editText.SetText(Prefix);
                    else
                        _editText.SetText(Prefix);


                    _editText.EditText.SetSelection(_editText.EditText.Text.Length);
                    return;
                }
            }

            // In every other case the masked value is stored in the model and the listener is
            // told, as OnEditTextChanged does for unmasked fields.
            if (Data is InputDetail detail)
            {
                detail.Value = value;
                detail.Listener?.OnValueChanged(detail);
            }

        }
    }
}
