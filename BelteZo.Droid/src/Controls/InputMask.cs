/*
 * Formats an EditText's text against a mask in which '#' marks a typed character and every other
 * character is inserted automatically. It reports the value, with the given mask strings removed,
 * to a listener. BeforeTextChanged records whether the edit deletes and reports deletions.
 * AfterTextChanged inserts mask characters as the user types and, in IBAN mode, puts PK at the
 * start of the text.
 */
using Android.Text;
using Android.Text.Style;
using BelteZo.Base.Services.Helpers;
using Java.Lang;
using System;

namespace BelteZo.Droid.Controls
{
	public class InputMask : Java.Lang.Object, ITextWatcher, INoCopySpan
	{
		private bool _isRunning;
		private bool _isDeleting;
		private readonly bool _isPakistanIBAN;
		private readonly string _mask;
		private readonly string[] _maskCharsToRemove;
		private readonly IInputMaskListener _listener;

		public InputMask(string mask, IInputMaskListener listener, bool isIBAN, params string[] maskCharsToRemove)
		{
			_mask = mask;
			_listener = listener;
			_isPakistanIBAN = isIBAN;
			_maskCharsToRemove = maskCharsToRemove;
		}

		public void BeforeTextChanged(ICharSequence s, int start, int count, int after)
		{
			// An edit counts as a deletion when it replaces more characters than it inserts.
			_isDeleting = count > after;

			if (_isDeleting)
			{
				// If deleting the whole text
				if (count == s.Length() && after == 0)
				{
					_listener?.OnMaskedValueChanged(string.Empty);
					return;
				}
				var text = s.ToString();
				// Reports the text as it will be after the deleted characters come out, with the
				// mask characters removed.
				if (text.Length > 1)
				{
					var newText = text.Remove(start, count);
					_listener?.OnMaskedValueChanged(RemoveMaskChars(newText));
					return;
				}
			}
			else
			{
				_listener?.OnMaskedValueChanged(s.ToString());
			}
		}

		public void OnTextChanged(ICharSequence s, int start, int before, int count)
		{

		}

		public void AfterTextChanged(IEditable editable)
		{
			if (_isRunning || (_isDeleting && !_isPakistanIBAN) || editable.Length() == 0)
			{
				return;
			}

			if (_isDeleting && _isPakistanIBAN)
			{
				if (editable.ToString().ToLower().Equals("p") || editable.ToString().ToLower().Equals("pk"))
				{
					editable.Clear();
					editable.Append("PK");
				}
				else
				{
					_listener?.OnMaskedValueChanged(RemoveMaskChars(editable.ToString()));
				}

				return;
			}

			// Changing the editable inside AfterTextChanged fires the watcher again; _isRunning
			// makes those nested calls return early.
			_isRunning = true;

			// For IBAN just make sure always contains PK at the text start
			if (_isPakistanIBAN && !editable.ToString().StartsWithCI("PK"))
			{
				var text = editable.ToString();
				editable.Delete(0, editable.Length());
				editable.Insert(0, "PK" + text);
			}

			var valueLength = editable.Length();
			var maskLength = _mask.Length;

			// Example with mask "##-##": after "12" the next mask character is '-', so it is
			// appended and gives "12-". If "123" arrives with no dash, position 3 is '#' but
			// position 2 is '-', so '-' is inserted at 2 and gives "12-3".
			if (valueLength > 0 && valueLength < maskLength)
			{
				if (_mask[valueLength] != '#')
				{
					editable.Append(_mask[valueLength]);
				}
				else if (_mask[valueLength - 1] != '#')
				{
					editable.Insert(valueLength - 1, _mask, valueLength - 1, valueLength);
				}
			}

			// Prepare final value removing mask chars
			_listener?.OnMaskedValueChanged(RemoveMaskChars(editable.ToString()));
			_isRunning = false;
		}

		private string RemoveMaskChars(string value)
		{
			// The value is trimmed and each listed string is removed; with no list, only the
			// trimming applies.
			var clean = value.Trim();
			if (_maskCharsToRemove != null)
			{
				foreach (var maskChar in _maskCharsToRemove)
				{
					clean = clean.Replace(maskChar, "");
				}
			}
			return clean;
		}
	}
}
