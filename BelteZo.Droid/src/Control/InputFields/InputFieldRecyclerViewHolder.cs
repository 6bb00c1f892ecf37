/*
 * Binds one InputDetail to one input row made from a TextInputLayoutEx. Setup picks the keyboard
 * type, hints, length limit, prefix, digit rules and starting value from the detail's Type,
 * DigitType and CountryCode2. Subscribing attaches either an InputMask or a plain TextChanged
 * handler, plus type-specific input filters. Unsubscribing removes them, so a recycled holder does
 * not carry one field's rules into the next. Both text paths write the value back into
 * detail.Value and notify detail.Listener, so the model is the single place the entered value
 * lives.
 */
using Android.Text;
using Android.Views;
using BelteZo.Base.Services.Helpers;
using BelteZo.Core.Helpers.MoneyTransfer;
using BelteZo.Droid.Base;
using BelteZo.Droid.Controls;
using BelteZo.Droid.Controls.InputFilters;
using BelteZo.Droid.Helpers;
using BelteZo.Models;
using static Android.Views.View;
using BelteZo.Core.Helpers;
using BelteZo.Base.Bootstrap;
using BelteZo.Base.ViewServices.Navigation;
using BelteZo.Base.Monitoring;
using BelteZo.Base.Utilities;
using Android.Content;
using Android.Graphics;
using Android.Runtime;

namespace BelteZo.Droid.Control.InputFields
{
    public class InputFieldRecyclerViewHolder : ViewHolderBase, IInputMaskListener
    {
        /// <summary>
        /// This is null if the layout has no editText view, and it is set to null in Cleanup. Most
        /// methods check for null before using it.
        /// </summary>
        private TextInputLayoutEx _editText;
        private bool _requestFocus;
        /// <summary>
        /// The mask is kept so UnsubscribeFromViewEvents can remove the same listener instance it
        /// added. It is not reset after removal.
        /// </summary>
        private InputMask _inputMask;
        private int _noOfSpaces = 0;

        public InputFieldRecyclerViewHolder(View itemView) : base(itemView)
        {

        }

        protected override void FindControls(View view)
        {
            base.FindControls(view);
            // If the view is not found, SetupEditText returns early and the row stays
            // unconfigured.
            _editText = view.FindViewById<TextInputLayoutEx>(Resource.Id.editText);
        }

        /// <summary>
        /// _requestFocus is stored before base.BindData so the value is already set for any setup
        /// that binding starts.
        /// </summary>
        public void BindData(object data, bool requestFocus)
        {
            _requestFocus = requestFocus;
            base.BindData(data);
        }

        protected override void SetupControls()
        {
            base.SetupControls();

            // If Data is not an InputDetail, the row is left with whatever state it already had.
            if (Data is InputDetail detail)
            {
                SetupEditText(detail);
            }
        }

        private void SetupEditText(InputDetail detail)
        {
            if (detail == null || _editText == null)
            {
                return;
            }

            // Numeric fields get a number keyboard. AlphaNumeric fields get the phone keyboard
            // unless the type is IBAN or AccountNumberOrIBAN, or the country is NP. Any other case
            // leaves the input type as it was.
            if (detail.DigitType == InputFieldDigitType.Numeric)
            {
                _editText.SetInputType(InputTypes.ClassNumber);
            }
            else if (detail.DigitType == InputFieldDigitType.AlphaNumeric && !detail.Type.EqualsCI("IBAN") && !detail.Type.EqualsCI("AccountNumberOrIBAN") && !detail.CountryCode2.EqualsCI("NP"))
            {
                _editText.SetInputType(InputTypes.ClassPhone);
            }

            _editText.SetIsMandatory(detail.IsMandatory);
            var hint = string.Empty;
            // The three address types take their hints from InputDetailHelpers. Every other type
            // uses MoneyTransferHelpers and falls back to the raw type name; for example, an
            // unknown type "SortCode" shows "SortCode".
            switch (detail.Type)
            {
                case "Area":
                case "BuildingNameOrNo":
                case "RoomNoOrFloorNo":
                    hint = InputDetailHelpers.GetHint(detail.Type);
                    break;
                default:
                    hint = MoneyTransferHelpers.GetHint(detail.Type);
                    if(string.IsNullOrWhiteSpace(hint))
                    {
                        hint = detail.Type;
                    }

                    break;
            }

            if (detail.IsOptional)
            {
                // For example, a hint of "Area" becomes "Area (Optional)".
                hint = $"{hint} (Optional)";
            }

            _editText.SetHint(hint);

            var hintWhenFocused = string.Empty;
            switch (detail.Type)
            {
                case "Area":
                case "BuildingNameOrNo":
                case "RoomNoOrFloorNo":
                    hintWhenFocused = InputDetailHelpers.GetHintWhenFocused(detail.Type);
                    break;
                default:
                    // This helper receives the whole detail, not just its type. If it returns
                    // nothing, the server-supplied Placeholder is shown instead.
                    hintWhenFocused = MoneyTransferHelpers.GetHintWhenFocused(detail);
                    if(string.IsNullOrWhiteSpace(hintWhenFocused))
                    {
                        hintWhenFocused = detail.Placeholder;
                    }

                    break;
            }

            _editText.SetHintWhenFocused(hintWhenFocused);

            // Account numbers leave room for one space per 4 characters. For example, a MaxLength
            // of 16 gives 4 spaces and a limit of 20. _noOfSpaces is computed on every bind,
            // so a recycled holder gets the limit for its current field.
            if (detail.Type.Equals("AccountNumber"))
            {
                _noOfSpaces = detail.MaxLength / 4;
                var maxLengthPlusSpaces = detail.MaxLength + _noOfSpaces;
                _editText.SetMaxLength(maxLengthPlusSpaces);
            }
            else if (!detail.Type.Equals("AccountNumber"))
            {
                // For types other than AccountNumber, ExactLength is used when it has a value;
                // otherwise MaxLength is used.
                _editText.SetMaxLength(detail?.ExactLength ?? detail.MaxLength);
            }

            var prefix = new NonEditableText { Value = detail.Prefix };
            _editText.SetPrefix(prefix);

            // Applies the digit rule and, where ForceUppercase is set, uppercase input.
            _editText.SetDigitType(detail.DigitType, detail.ForceUppercase);

            // For Pakistani IBANs, a value that is blank or does not start with PK is replaced
            // entirely with "PK". For example, "AB12" becomes "PK". The new value is written into
            // the model as well as shown.
            if(detail.Type.Equals("IBAN") && detail.CountryCode2.EqualsCI("PK"))
            {
                if(string.IsNullOrWhiteSpace(detail.Value) || !detail.Value.StartsWithCI("PK"))
                {
                    detail.Value = "PK";
                }
            }

            // The model's value is shown as is, including the "PK" set just above.
            _editText.SetText(detail.Value);

            // Only the row the adapter marked, normally the first, opens the keyboard.
            if (_requestFocus)
            {
                _editText.ShowKeyboard();
            }
        }

        protected override void SubscribeToViewEvents()
        {
            base.SubscribeToViewEvents();

            if (Data is InputDetail detail)
            {
                if (_editText?.EditText != null)
                {
                    _editText.SubscribeToViewEvents();

                    // The two paths are exclusive. Masked alphanumeric fields report through
                    // OnMaskedValueChanged, and all other fields report through OnEditTextChanged.
                    if (detail.DigitType == InputFieldDigitType.AlphaNumeric && !string.IsNullOrWhiteSpace(detail.Mask))
                    {
                        // The country check here is an exact, case-sensitive match on "PK", unlike
                        // the EqualsCI checks elsewhere.
                        var maskIban = detail.CountryCode2 == "PK" && detail.Type.EqualsCI("IBAN");
                        _inputMask = new InputMask(detail.Mask, this, maskIban, detail.MaskCharacters );
                        _editText.EditText.AddTextChangedListener(_inputMask);
                    }
                    else
                    {
                        _editText.TextChanged += OnEditTextChanged;
                    }

                    if (detail.Type.Equals("AccountNumber"))
                    {
                        // NP account numbers accept letters and digits. Account numbers for every
                        // other country use the numeric masked filter.
                        if (detail.CountryCode2.EqualsCI("NP"))
                        {
                            _editText.EditText.AddFilters(new AlphaNumericInputFilter());
                        }
                        else
                        {
                            _editText.EditText.AddFilters(new NumericMaskedInputFilter());
                        }
                    }

                    // Name fields are limited to Latin letters by this filter.
                    if (detail.Type.Equals("FirstName") 
                        || detail.Type.Equals("MiddleName") 
                        || detail.Type.Equals("LastName"))
                    {
                        _editText.EditText.AddFilters(new AlphaLatinInputFilter());
                    }
                }
            }
        }

        protected override void UnsubscribeFromViewEvents()
        {
            if (Data is InputDetail detail)
            {
                if (_editText?.EditText != null)
                {
                    if (_inputMask != null)
                    {
                        _editText.EditText.RemoveTextChangedListener(_inputMask);
                    }

                    if (detail.Type.Equals("AccountNumber"))
                    {
                        // Setting an empty array removes every filter on the EditText, not only
                        // the one added in SubscribeToViewEvents.
                        _editText.EditText.SetFilters(new IInputFilter[0]);
                    }

                    if (detail.Type.Equals("FirstName")
                        || detail.Type.Equals("MiddleName")
                        || detail.Type.Equals("LastName"))
                    {
                        _editText.EditText.SetFilters(new IInputFilter[0]);
                    }
                }
            }

            // Removing a handler that was never attached, as on the mask path, is a no-op.
            _editText.TextChanged -= OnEditTextChanged;
            _editText.UnsubscribeFromViewEvents();
            
            base.UnsubscribeFromViewEvents();
        }

        protected override void ClearControls()
        {
            base.ClearControls();
            // Clears the text so a recycled row does not briefly show the previous field's value.
            _editText?.ClearText();
        }

        protected override void Cleanup()
        {
            // The control's events are released before the reference is dropped, so it keeps no
            // handlers pointing back into this holder.
            _editText?.UnsubscribeFromViewEvents();
            _editText = null;
            base.Cleanup();
        }

        private void OnEditTextChanged(object sender, string e)
        {
            if (Data is InputDetail detail)
            {
                // The value is trimmed, and null text becomes an empty string, before the listener
                // is told of the change.
                detail.Value = _editText.EditText?.Text?.Trim() ?? string.Empty;
                detail.Listener?.OnValueChanged(detail);
            }
        }
        /// <summary>
        /// This is called by InputMask. The masked value is stored as given, without trimming.
        /// </summary>
        public void OnMaskedValueChanged(string value)
        {
            if (Data is InputDetail detail)
            {
                detail.Value = value;
                detail.Listener?.OnValueChanged(detail);
            }
        }
    }
}
