/*
 * Extends an auto-focusing edit field with a suffix string drawn right after the typed text, plus
 * an optional length cap. The suffix and its padding come from the TextViewEx styled attributes at
 * construction or from SetSuffix, which can also give the suffix its own paint. OnFinishInflate
 * copies the field's text styling into a second paint that measures the typed text. The length cap
 * applies only while SubscribeToViewEvents has the text-change handler attached, and it uses
 * whatever SetMaxLength last stored.
 */
using System;
using System.Diagnostics.CodeAnalysis;

using Android.Content;
using Android.Graphics;
using Android.Runtime;
using Android.Text;
using Android.Util;
using Android.Views.InputMethods;

using BelteZo.Droid.Helpers;

namespace BelteZo.Droid.Controls
{
	// Override-Allowed
	public class EditTextEx : AutoFocusEditText
	{
		/// <summary>
		/// Mirror of the field's own text styling, used to measure the typed text; null until
		/// OnFinishInflate.
		/// </summary>
		private TextPaint _textPaint;
		/// <summary>
		/// Separate paint for the suffix. It stays null unless SetSuffix is given attributes, and
		/// once set it takes precedence over _textPaint when drawing.
		/// </summary>
		private TextPaint _suffixTextPaint;

		private int _maxLength;
		private string _suffix;

		public float SuffixPadding { get; set; }

		// ----------------------------------------------------------------
		// CONSTRUCTORS
		// ----------------------------------------------------------------

		public EditTextEx(Context context) : this(context, null)
		{
		}

		public EditTextEx(Context context, IAttributeSet attrs) : this(context, attrs, 0)
		{
		}

		public EditTextEx(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
		{
			Init(context, attrs, defStyleAttr);
		}

		// ----------------------------------------------------------------
		// PUBLIC API
		// ----------------------------------------------------------------

		internal void SetSuffix(Context context, string suffix, NonEditableText attributes = null)
		{
			_suffix = suffix;

			if (attributes is not null)
			{
				// The attribute size is in sp; it is converted to pixels with the current display
				// metrics and then truncated to whole pixels.
				var sizeInPixel = (int)TypedValue.ApplyDimension(ComplexUnitType.Sp, (float)attributes.TextSize, context.Resources.DisplayMetrics);

				if (_suffixTextPaint is null)
				{
					_suffixTextPaint = new TextPaint();
				}

				// The resource id is resolved to its colour value through the context.
				_suffixTextPaint.Color = ResourceHelpers.GetColor(context, attributes.TextColorResourceId);
				_suffixTextPaint.TextSize = sizeInPixel;
				_suffixTextPaint.TextAlign = Paint.TextAlign;
				_suffixTextPaint.SetTypeface(FontHelpers.GetFont(context, attributes.FontResourceId));
			}
		}

		internal void SetMaxLength(int value)
		{
			_maxLength = value;
		}

		internal void SubscribeToViewEvents()
		{
			// Detaching first keeps repeated calls from attaching the handler twice.
			UnsubscribeFromViewEvents();
			TextChanged += DoOnTextChanged;
		}

		internal void UnsubscribeFromViewEvents()
		{
			TextChanged -= DoOnTextChanged;
		}

		// ----------------------------------------------------------------
		// CONSTRUCTORS
		// ----------------------------------------------------------------

		protected EditTextEx(IntPtr javaReference, JniHandleOwnership transfer)
			: base(javaReference, transfer)
		{
		}

		// ----------------------------------------------------------------
		// OVERRIDES
		// ----------------------------------------------------------------

		protected override void OnDraw(Canvas canvas)
		{
			base.OnDraw(canvas);

			if (string.IsNullOrWhiteSpace(_suffix))
			{
				return;
			}

			// Only the measured text width is cast to int before the paddings are added. For
			// example, a width of 50.6, a left padding of 16 and a SuffixPadding of 4 give x = 70.
			var x = (int)(_textPaint ?? Paint).MeasureText(Text) + PaddingLeft + SuffixPadding;
			// The paint falls back from the suffix paint to the mirrored text paint and then to
			// the view's own paint.
			canvas.DrawText(_suffix, x, Baseline, _suffixTextPaint ?? _textPaint ?? Paint);
		}

		protected override void OnFinishInflate()
		{
			base.OnFinishInflate();

			// The paint is created only after inflation, so drawing a suffix before this point
			// uses the view's own paint.
			if (_textPaint is null)
			{
				_textPaint = new TextPaint();
			}

			_textPaint.Color = new Android.Graphics.Color(CurrentTextColor);
			_textPaint.TextSize = TextSize;
			_textPaint.TextAlign = Paint.TextAlign;
			_textPaint.SetTypeface(Typeface);
		}

		// ----------------------------------------------------------------
		// PRIVATE API
		// ----------------------------------------------------------------

		private void Init(Context context, [AllowNull] IAttributeSet attrs, int defStyleAttr)
		{
			ImeOptions = ImeAction.Done;

			Android.Content.Res.TypedArray array = null;

			try
			{
				array = context.ObtainStyledAttributes(attrs, Resource.Styleable.TextViewEx, defStyleAttr, 0);

				// Index 0 is the suffix and index 1 its padding; missing values become an empty
				// suffix and zero padding.
				_suffix = array?.GetString(0) ?? string.Empty;
				SuffixPadding = array?.GetDimension(1, 0) ?? 0;
			}
			finally
			{
				array?.Dispose();
			}
		}

		private void DoOnTextChanged(object sender, TextChangedEventArgs e)
		{
			// The limit is the value SetMaxLength last stored, which is 0 before any call, so in
			// that state any non-empty text is cut to empty. Assigning Text raises TextChanged
			// again, but the text length then equals the limit, so the branch is skipped and the
			// handler does not recurse further.
			if (Text?.Length > _maxLength)
			{
				Text = Text.Substring(0, _maxLength);
				// Puts the caret at the end of the trimmed text, because replacing Text resets the
				// selection.
				SetSelection(Text?.Length ?? 0);
			}
		}
	}
}
