/*
 * Binds one InputDetail to a text input control and writes the user's edits back into it.
 * SetupControls configures the field from the detail: input type, mandatory flag, hints, length
 * limit, prefix, digit type and current value. It also opens the keyboard for the row the adapter
 * marked for focus. Subscribing attaches a text change handler that stores the trimmed text in the
 * detail's Value and notifies the detail's listener, so the model holds what was typed.
 * Unsubscribing detaches the same handler in reverse order.
 */
using System;

using Android.Text;
using Android.Views;

using BelteZo.Droid.Controls;
using BelteZo.Core.Helpers.MoneyTransfer;
using BelteZo.Droid.Base;
using BelteZo.Models;
using Android.Runtime;

using Microsoft.AppCenter.Crashes;

namespace BelteZo.Droid.Core.NOL
{
    public class EnterNewNolCardDetailsViewHolder : ViewHolderBase
    {
        private TextInputLayoutEx? _editText;
        private bool _isFocused = false;

        public EnterNewNolCardDetailsViewHolder(View? itemView) : base(itemView)
        {
        }

        public void BindData(object? data, bool requestFocus)
        {
            // Stored before the base bind; SetupEditText reads it to decide whether to show the
            // keyboard.
            _isFocused = requestFocus;
            base.BindData(data);
        }

        protected override void FindControls(View? view)
        {
            base.FindControls(view);
            _editText = view.FindViewById<TextInputLayoutEx>(Resource.Id.BillerValueEditText);
        }

        protected override void SetupControls()
        {
            base.SetupControls();

            if (Data is InputDetail data)
            {
                SetupEditText(data);
            }
        }

        private void SetupEditText(InputDetail detail)
        {
            if (detail == null || _editText == null)
            {
                return;
            }

            // Only the Default digit type forces a numeric input type here; other types keep the
            // field's existing input type at this step.
            if (detail.DigitType == InputFieldDigitType.Default)
            {
                _editText.SetInputType(InputTypes.ClassNumber);
            }
            _editText.SetIsMandatory(detail.IsMandatory);

            // When the helper returns nothing, the raw type name is used as the hint.
            var hint = MoneyTransferHelpers.GetHint(detail.Type);
            if (string.IsNullOrEmpty(hint))
            {
                hint = detail.Type;
            }
            _editText.SetHint(hint);
            var hintWhenFocused = MoneyTransferHelpers.GetHintWhenFocused(detail);
            // The focused hint falls back to the detail's placeholder when the helper returns
            // nothing.
            if (string.IsNullOrEmpty(hintWhenFocused))
            {
                hintWhenFocused = detail.Placeholder;
            }
            _editText.SetHintWhenFocused(hintWhenFocused);
            // An exact length takes precedence over the maximum: ExactLength 16 gives 16, and a
            // null ExactLength with MaxLength 20 gives 20.
            _editText.SetMaxLength(detail?.ExactLength ?? detail.MaxLength);

            var prefix = new NonEditableText
            {
                Value = detail.Prefix
            };

            _editText.SetPrefix(prefix);
            _editText.SetDigitType(detail.DigitType);
            // The stored value is written back into the field, so a rebound row shows what was
            // entered before.
            _editText.SetText(detail.Value);
            if (_isFocused)
            {
                _editText?.ShowKeyboard();
            }
        }

        protected override void SubscribeToViewEvents()
        {
            base.SubscribeToViewEvents();

            // The handler is attached only for InputDetail data with an existing inner EditText,
            // the same conditions UnsubscribeFromViewEvents checks, so each attach has a matching
            // detach.
            if (Data is InputDetail detail)
            {
                if (_editText?.EditText != null)
                {
                    _editText?.SubscribeToViewEvents();
                    _editText.TextChanged += OnEditTextChanged;
                }
            }
        }

        protected override void UnsubscribeFromViewEvents()
        {
            if (Data is InputDetail)
            {
                if (_editText?.EditText != null)
                {
                    _editText.TextChanged -= OnEditTextChanged;
                    _editText?.UnsubscribeFromViewEvents();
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

        private void OnEditTextChanged(object? sender, string e)
        {
            if (Data is InputDetail data)
            {
                // The text is read from the inner EditText, not from the event argument, and
                // trimmed: " 1234 " is stored as "1234".
                var text = _editText?.EditText?.Text?.Trim() ?? string.Empty;
                data.Value = text;

                // Fire on all detail changed
                data.Listener?.OnValueChanged(data);
            }
        }
    }
}
