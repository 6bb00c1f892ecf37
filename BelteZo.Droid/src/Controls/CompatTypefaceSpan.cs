/*
 * Applies one fixed typeface to a span of text. The typeface is set both when the text is measured
 * and when it is drawn, so the measured widths match the glyphs that are drawn.
 */
using Android.Graphics;
using Android.Text;
using Android.Text.Style;

namespace BelteZo.Droid.Controls
{
	public class CompatTypefaceSpan : MetricAffectingSpan
	{
		private readonly Typeface _typeface;

		public CompatTypefaceSpan(Typeface typeface)
		{
			_typeface = typeface;
		}

		// ----------------------------------------------------------------
		// OVERRIDES
		// ----------------------------------------------------------------

		public override void UpdateDrawState(TextPaint tp)
		{
			tp.SetTypeface(_typeface);
		}

		public override void UpdateMeasureState(TextPaint textPaint)
		{
			textPaint.SetTypeface(_typeface);
		}
	}
}
