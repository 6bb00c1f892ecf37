/*
 * A text view that draws a suffix string just after its text, using a paint that mirrors the
 * view's own text styling. The suffix and its padding come from styled attributes at construction
 * and can be changed later through the properties. The paint is filled from the view's styling in
 * OnFinishInflate, which Android calls only for views inflated from XML, so a view built in code
 * draws the suffix with the paint's defaults.
 */
using System;
using System.Diagnostics.CodeAnalysis;

using Android.Content;
using Android.Graphics;
using Android.Runtime;
using Android.Text;
using Android.Util;
using Android.Widget;

using BelteZo.Droid.Helpers;

namespace BelteZo.Droid.Controls
{
	// Override-Allowed
	public class TextViewEx : TextView
	{
		/// <summary>
		/// Used both to measure the text and to draw the suffix.
		/// </summary>
		private readonly TextPaint _textPaint = new TextPaint();

		public string Suffix { get; set; }

		public float SuffixPadding { get; set; }

		// ----------------------------------------------------------------
		// CONSTRUCTORS
		// ----------------------------------------------------------------

		public TextViewEx(Context context) : this(context, null)
		{
		}

		public TextViewEx(Context context, IAttributeSet attrs) : this(context, attrs, 0)
		{
		}

		public TextViewEx(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
		{
			Init(context, attrs, defStyleAttr);
		}

		protected TextViewEx(IntPtr javaReference, JniHandleOwnership transfer)
			: base(javaReference, transfer)
		{
		}

		// ----------------------------------------------------------------
		// OVERRIDES
		// ----------------------------------------------------------------

		protected override void OnDraw(Canvas canvas)
		{
			base.OnDraw(canvas);

			// Only the measured width is cast to int before PaddingLeft is added; SuffixPadding is
			// added later as a float when drawing.
			var x = (int)_textPaint.MeasureText(Text) + PaddingLeft;
			// A suffix that is empty or null is not drawn.
			if (!string.IsNullOrEmpty(Suffix))
				canvas.DrawText(Suffix, x + SuffixPadding, Baseline, _textPaint);
		}

		protected override void OnFinishInflate()
		{
			base.OnFinishInflate();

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
			Android.Content.Res.TypedArray array = null;

			try
			{
				array = context.ObtainStyledAttributes(attrs, Resource.Styleable.TextViewEx, defStyleAttr, 0);

				// Index 0 is the suffix and index 1 its padding; missing values become an empty
				// suffix and zero padding.
				Suffix = array?.GetString(0) ?? string.Empty;
				SuffixPadding = array?.GetDimension(1, 0) ?? 0;
			}
			finally
			{
				array?.Dispose();
			}
		}
	}
}
