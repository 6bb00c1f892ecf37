/*
 * Extends the material text field with a colored hint that can carry a mandatory " *" mark, a
 * separate hint shown only while focused, and input filters for length, case and character class.
 * It also adds prefix and suffix text and an error background. SubscribeToViewEvents attaches the
 * focus and text handlers and the filters to the inner EditText, and UnsubscribeFromViewEvents
 * detaches them; Dispose calls the latter. Text longer than the maximum length is cut before
 * TextChanged is raised.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.Runtime;
using Android.Text;
using Android.Text.Style;
using Android.Util;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using Google.Android.Material.TextField;
using BelteZo.Base.Services.Helpers;
using BelteZo.Droid.Controls.InputFilters;
using BelteZo.Droid.Helpers;
using BelteZo.Localization;
using BelteZo.Models;

namespace BelteZo.Droid.Controls
{
	public class TextInputLayoutEx : TextInputLayout
	{
		/// <summary>
		/// Raised with the EditText's text after each change that does not exceed the maximum
		/// length.
		/// </summary>
		internal EventHandler<string> TextChanged { get; set; }
		private int _maxLength;
		private Android.Graphics.Color _hintColor;
		private bool _isMandatory;
		private Android.Graphics.Color _mandatoryColor;
		private bool _forceUppercase;
		private string _hintWhenFocused;
		/// <summary>
		/// Holds the hint without the mandatory mark, so the hint can be reformatted when that flag
		/// changes.
		/// </summary>
		private string _rawHint;
		private readonly Context _context;
		private NonEditableText _prefix;
		private NonEditableText _suffix;

		public TextInputLayoutEx(Context context) : this(context, null)
		{
		}

		public TextInputLayoutEx(Context context, IAttributeSet attrs) : this(context, attrs, -1)
		{
		}

		public InputFieldDigitType DigitType { get; set; } = InputFieldDigitType.Default;

		/// <summary>
		/// The shorter constructors chain here with null attributes and a defStyleAttr of -1.
		/// </summary>
		public TextInputLayoutEx(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs,
			defStyleAttr)
		{
			_context = context;

			Init();
		}

		public void SetHint(string value)
		{
			_rawHint = value;
			HintFormatted = GetFormattedText(value, _hintColor);
		}

		public void SetHintWhenFocused(string hint)
		{
			_hintWhenFocused = hint;
			// The focused hint goes onto the EditText now only if the field already has focus and
			// no floating hint is set; otherwise DoOnFocusChange or ShowKeyboard applies it later.
			if (EditText != null && EditText.IsFocused && HintFormatted == null)
			{
				EditText.Hint = hint;
			}
		}

		public void SetIsMandatory(bool value)
		{
			_isMandatory = value;
			// Rebuilds the hint from its text without the mark so the " *" mark is added or dropped without
			// the caller passing the hint again.
			var actualHint = _rawHint ?? HintFormatted?.ToString() ?? Hint;
			// When SetHint was never called, this falls back to the current formatted hint text
			// and then to the plain Hint.
			_rawHint = actualHint;
			HintFormatted = GetFormattedText(actualHint, _hintColor);
		}

		public void SetMaxLength(int value)
		{
			_maxLength = value;
		}

		public void SetInputType(InputTypes value)
		{
			if (EditText != null)
			{
				EditText.InputType = value;
			}
		}

		public void SetDigitType(InputFieldDigitType digitType, bool forceUppercase = false)
		{
			_forceUppercase = forceUppercase;
			DigitType = digitType;

			// The filters are rebuilt at once, so a new digit type takes effect without
			// resubscribing.
			SetFilters();
		}

		public void SubscribeToViewEvents()
		{
			// Unsubscribing first means repeated calls never attach the handlers twice.
			UnsubscribeFromViewEvents();

			if (EditText == null)
			{
				return;
			}

			EditText.FocusChange += DoOnFocusChange;

			SetFilters();

			EditText.TextChanged += DoOnTextChanged;
		}

		public void UnsubscribeFromViewEvents()
		{
			if (EditText != null)
			{
				EditText.FocusChange -= DoOnFocusChange;
				RemoveFilters();
				EditText.TextChanged -= DoOnTextChanged;
			}
		}

		public void SetHasError(bool hasError)
		{
			if (hasError)
			{
				SetBackgroundResource(Resource.Drawable.c3_bg_input_error);
			}
			else
			{
				SetBackgroundResource(Resource.Drawable.c3_bg_input_normal);
			}
		}

		public void ShowKeyboard()
		{
			if (EditText is AutoFocusEditText autoFocusEditText)
			{
				autoFocusEditText?.FocusAndShowKeyboard();
				// Only an AutoFocusEditText is focused here, and the focused hint is applied along
				// with it.
				EditText.Hint = _hintWhenFocused;
			}
		}

		public void SetText(string text)
		{
			if (EditText != null)
			{
				EditText.Text = text;
			}
		}

		public override bool OnInterceptTouchEvent(MotionEvent ev)
		{
			var hasFocus = EditText?.HasFocus ?? false;
			// Lifting a finger on an unfocused field opens the keyboard; the base call still runs,
			// so normal touch handling and interception are unchanged.
			if (EditText != null && ev.Action == MotionEventActions.Up && !hasFocus)
			{
				ShowKeyboard();
			}

			return base.OnInterceptTouchEvent(ev);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				UnsubscribeFromViewEvents();
			}

			base.Dispose(disposing);
		}

		public void SetPrefix(NonEditableText settings)
		{
			// Zero fields in settings are filled with defaults on the caller's own object, since
			// NonEditableText is a class; null clears the prefix.
			SetSettingsToDefaultIfNeeded(ref settings);
			_prefix = settings;

			PrefixTextFormatted = settings == null ? null : SpannableHelpers.GetFormattedText(_context, settings.FontResourceId, settings.Value, settings.TextColorResourceId, settings.TextSize);
		}

		public void SetSuffix(NonEditableText settings)
		{
			SetSettingsToDefaultIfNeeded(ref settings);
			_suffix = settings;

			SuffixTextFormatted = settings == null ? null : SpannableHelpers.GetFormattedText(_context, settings.FontResourceId, settings.Value, settings.TextColorResourceId, settings.TextSize);
		}

		public void SetDrawableStart(int drawableResourceId)
		{
			// A resource id of 0 or less removes the start icon.
			if (drawableResourceId > 0)
			{
				StartIconDrawable = ResourceHelpers.GetDrawable(_context, drawableResourceId);
			}
			else
			{
				StartIconDrawable = null;
			}
		}

		public void ClearText()
		{
			if (EditText != null)
			{
				EditText.Text = string.Empty;
			}
		}

		private void SetFilters()
		{
			var list = new List<IInputFilter>();
			if (_maxLength > 0)
			{
				list.Add(new InputFilterLengthFilter(_maxLength));
			}

			if (_forceUppercase)
			{
				list.Add(new InputFilterAllCaps());
			}

			switch (DigitType)
			{
				case InputFieldDigitType.Alpha:
					list.Add(new AlphaInputFilter());
					break;
				case InputFieldDigitType.AlphaLatin:
					list.Add(new AlphaLatinInputFilter());
					break;
				case InputFieldDigitType.AlphaNumeric:
					list.Add(new AlphaNumericInputFilter());
					break;
				case InputFieldDigitType.Numeric:
					list.Add(new NumericInputFilter());
					break;
			}

			// DigitType Default adds no character filter, so only the length and uppercase filters
			// apply, if they are set.
			UIHelpers.AddFilters(EditText, list.ToArray());
		}

		private void RemoveFilters()
		{
			EditText?.SetFilters(new IInputFilter[0]);
		}

		private SpannableString GetFormattedText(string value, Android.Graphics.Color textColor)
		{
			if (value == null)
			{
				return null;
			}

			var result = value;

			if (_isMandatory)
			{
				result += " *";
			}

			var formattedHint = new SpannableString(result);

			var span = _context.GetTypefaceSpan(Resource.Font.roboto_regular);
			// Example: the hint "Name" becomes "Name *" when mandatory. The font span covers all 6
			// characters, the hint color covers characters 0 to 4, and the mandatory color covers
			// the trailing " *" from 4 to 6.
			formattedHint.SetSpan(span, 0, result.Length, SpanTypes.ExclusiveExclusive);
			formattedHint.SetSpan(new ForegroundColorSpan(textColor), 0, value.Length,
				SpanTypes.ExclusiveExclusive);
			if (_isMandatory)
			{
				formattedHint.SetSpan(new ForegroundColorSpan(_mandatoryColor), value.Length, result.Length,
					SpanTypes.ExclusiveExclusive);
			}

			return formattedHint;
		}

		private void Init()
		{
			// The colors are resolved before any hint is formatted, because GetFormattedText reads
			// them; the EditText settings below are skipped if no EditText is attached yet.
			_hintColor = ResourceHelpers.GetColor(_context, BelteZo.Droid.Resource.Color.RawColor_GREY_WARM_7);
			_mandatoryColor = ResourceHelpers.GetColor(_context, Resource.Color.SemanticColor_TextFeedbackMandatory);

			if (EditText != null)
			{
				EditText.InputType = InputTypes.ClassText;
				EditText.ImeOptions = ImeAction.Done;
			}

			if (PrefixTextView != null)
			{
				PrefixTextView.LayoutParameters =
					new LinearLayout.LayoutParams(LinearLayout.LayoutParams.WrapContent,
						LinearLayout.LayoutParams.FillParent);
				PrefixTextView.Gravity = GravityFlags.CenterVertical;
			}
		}

		private void DoOnTextChanged(object sender, Android.Text.TextChangedEventArgs e)
		{
			if (_maxLength > 0)
			{
				// Example with a maximum of 4: "12345" is cut to "1234" and written back with the
				// handler detached, so the assignment does not re-enter it. The cursor then moves
				// to the end, and TextChanged is not raised for that edit.
				var input = EditText.Text?.Trim() ?? string.Empty;
				if (input.Length > _maxLength)
				{
					input = input.Substring(0, _maxLength);
					EditText.TextChanged -= DoOnTextChanged;
					EditText.Text = input;
					EditText.TextChanged += DoOnTextChanged;
					EditText.SetSelection(input.Length);
					return;
				}
			}

			TextChanged?.Invoke(this, EditText?.Text);
		}

		private void SetSettingsToDefaultIfNeeded(ref NonEditableText settings)
		{
			if (settings == null)
			{
				return;
			}

			if (settings.FontResourceId == 0)
			{
				settings.FontResourceId = Resource.Font.roboto_bold;
			}

			if (settings.TextColorResourceId == 0)
			{
				settings.TextColorResourceId = Resource.Color.SemanticColor_TextBody;
			}

			if (settings.TextSize == 0)
			{
				settings.TextSize = 16;
			}
		}

		private void DoOnFocusChange(object sender, View.FocusChangeEventArgs e)
		{
			if (EditText == null)
			{
				return;
			}
			
			// Losing focus blanks the EditText's own hint, which is separate from the layout's
			// floating hint.
			EditText.Hint = e.HasFocus ? _hintWhenFocused : string.Empty;
		}
	}

	public class NonEditableText
	{
		public int TextColorResourceId { get; set; }
		public string Value { get; set; }
		public bool IncludeInFinalValue { get; set; }
		public int FontResourceId { get; set; }
		public int TextSize { get; set; }
	}
}
