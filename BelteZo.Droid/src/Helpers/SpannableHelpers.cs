/*
 * Builds styled ICharSequence text for TextViews by laying spans over plain strings: a typeface, a
 * foreground color, an optional sp-based absolute size, an underline and click handling.
 * GetTypefaceSpan is the shared font step used by the formatting, link and highlighting methods,
 * and it picks the span type by API level. Results can be joined with Concat, given a superscript
 * part, separated with NewLineCharSequence or built as bullet lists. HighlightFilterResults writes
 * a search-highlighted string straight into a TextView.
 */
using System.Collections.Generic;
using Android.Content;
using Android.Graphics;
using Android.Text;
using Android.Text.Method;
using Android.Text.Style;
using Android.Util;
using Android.Widget;
using AndroidX.Core.Content.Resources;
using Java.Lang;
using BelteZo.Base.Services.Helpers;
using BelteZo.Droid.Controls;
using Exception = System.Exception;
using String = Java.Lang.String;

namespace BelteZo.Droid.Helpers
{
    public static class SpannableHelpers
    {
        public static MetricAffectingSpan GetTypefaceSpan(this Context context, int fontResourceId)
        {
            var typeface = ResourcesCompat.GetFont(context, fontResourceId);

            // The platform TypefaceSpan accepts a Typeface only from API 28 on, so older devices
            // get CompatTypefaceSpan instead.
            if (SdkVersionHelpers.RunningAboveApi28())
                return new TypefaceSpan(typeface);

            return new CompatTypefaceSpan(typeface);
        }

        public static ICharSequence GetFormattedText(this Context context, int fontResourceId, string text, int colorResourceId, float textSize = 0, bool isUnderlined = false)
        {
            if (string.IsNullOrWhiteSpace(text))
                return null;

            // Resolves the color resource first and then defers to the private overload that takes
            // a Color; blank text returns null before any resource lookup.
            var textColor = ResourceHelpers.GetColor(context, colorResourceId);
            return GetFormattedText(context, fontResourceId, text, textColor, textSize, isUnderlined);
        }

        
        public static ICharSequence Concat(params ICharSequence[] spannables)
        {
            if (spannables == null)
                return null;

            var sequences = new List<ICharSequence>();
            
            // Null entries are skipped, so Concat(a, null, b) joins a and b; if nothing is left
            // the result is null, not an empty sequence.
            foreach (var charSequence in spannables)
            {
                if (charSequence == null)
                    continue;
                
                sequences.Add(charSequence);
            }

            if (sequences.Count > 0)
                return TextUtils.ConcatFormatted(sequences.ToArray());

            return null;
        }

        public static ICharSequence SuperScriptText(this ICharSequence fullText, string textForSuperscript)
        {
            if (string.IsNullOrWhiteSpace(textForSuperscript))
                return fullText;
            
            // Only the first occurrence is raised: in "x2 + y2" with "2", only the digit after x
            // becomes superscript.
            var startingIndex = fullText.ToString().IndexOf(textForSuperscript);
            if (startingIndex == -1)
                return fullText;

            var superScriptSpan = new SuperscriptSpan();

            var spannable = new SpannableStringBuilder(fullText);
            spannable.SetSpan(superScriptSpan, startingIndex, startingIndex + textForSuperscript.Length, SpanTypes.ExclusiveExclusive);

            return spannable;
        }

        public static ICharSequence NewLineCharSequence()
        {
            // Wraps the newline as a Java string so it can be passed to Concat alongside spanned
            // parts.
            return new String("\n");
        }

        public static ICharSequence GetLinkFormatted(Context context, int fontResourceId, string text, int textColorResourceId, System.Action clickDelegate, int textSize = 0)
        {
            if (string.IsNullOrWhiteSpace(text))
                return null;

            // Every span below covers the whole text; the underline, typeface and color are always
            // applied, and the click span only when clickDelegate is set.
            var fullLength = text.Length;
            var spannable = new SpannableStringBuilder(text);
            
            if (clickDelegate != null)
            {
                var clickableSpanWebsite = new ClickableSpanEx(clickDelegate);
                spannable.SetSpan(clickableSpanWebsite, 0, fullLength, SpanTypes.ExclusiveExclusive);
            }
            
            var underlineSpan = new UnderlineSpan();
            spannable.SetSpan(underlineSpan, 0, fullLength, SpanTypes.ExclusiveExclusive);
            
            var typefaceSpan = GetTypefaceSpan(context, fontResourceId);
            spannable.SetSpan(typefaceSpan, 0, fullLength, SpanTypes.ExclusiveExclusive);
            
            var linkTextColor = ResourceHelpers.GetColor(context, textColorResourceId);
            var linkForegroundColorSpan = new ForegroundColorSpan(linkTextColor);
            spannable.SetSpan(linkForegroundColorSpan, 0, fullLength, SpanTypes.ExclusiveExclusive);
            
            if (textSize > 0)
            {
                // Converts sp to pixels with the current display metrics and truncates the result;
                // at density 3 and font scale 1, a textSize of 14 becomes 42 px. A size of 0 or
                // less adds no size span and leaves the view's own size.
                var modifiedTextSize = (int)TypedValue.ApplyDimension(ComplexUnitType.Sp, textSize, context.Resources.DisplayMetrics);
                var absoluteSizeSpan = new AbsoluteSizeSpan(modifiedTextSize);
                spannable.SetSpan(absoluteSizeSpan, 0, fullLength, SpanTypes.ExclusiveExclusive);   
            }

            return spannable;
        }
        
        private static ICharSequence GetFormattedText(Context context, int fontResourceId, string text, Color textColor, float textSize = 0, bool isUnderlined = false)
        {
            if (string.IsNullOrWhiteSpace(text))
                return null;

            var fullLength = text.Length;
            var spannable = new SpannableStringBuilder(text);

            // Unlike GetLinkFormatted, the underline here is optional and there is no click span.
            if (isUnderlined)
            {
                var underlineSpan = new UnderlineSpan();
                spannable.SetSpan(underlineSpan, 0, fullLength, SpanTypes.ExclusiveExclusive);
            }

            var typefaceSpan = GetTypefaceSpan(context, fontResourceId);
            spannable.SetSpan(typefaceSpan, 0, fullLength, SpanTypes.ExclusiveExclusive);

            var foregroundColorSpan = new ForegroundColorSpan(textColor);
            spannable.SetSpan(foregroundColorSpan, 0, fullLength, SpanTypes.ExclusiveExclusive);

            if (textSize > 0)
            {
                var modifiedTextSize = (int)TypedValue.ApplyDimension(ComplexUnitType.Sp, textSize, context.Resources.DisplayMetrics);
                var absoluteSizeSpan = new AbsoluteSizeSpan(modifiedTextSize);
                spannable.SetSpan(absoluteSizeSpan, 0, fullLength, SpanTypes.ExclusiveExclusive);
            }

            return spannable;
        }
        
        public static void HighlightFilterResults(this Context context, TextView target, string source, string filter)
        {
            if (target == null)
                return;

            // With a blank filter or source, or when there is no match, the plain source is shown
            // through UIHelpers.SetText with no spans.
            if (string.IsNullOrWhiteSpace(filter) || string.IsNullOrWhiteSpace(source))
            {
                UIHelpers.SetText(target, source);
                return;
            }

            var containsFilter = source.ContainsCI(filter);
            if (!containsFilter)
            {
                UIHelpers.SetText(target, source);
                return;
            }
            
            var filterLength = filter.Length;
            var sourceLength = source.Length;

            var spannable = new SpannableString(source);
            
            // The whole text first gets montserrat_medium, and matches then receive
            // montserrat_bold on top.
            var normalTypefaceSpan = GetTypefaceSpan(context, Resource.Font.montserrat_medium);
            spannable.SetSpan(normalTypefaceSpan, 0, sourceLength, SpanTypes.InclusiveInclusive);

            var currentIndex = 0;
            // Scans left to right, comparing each filter-length window with EqualsCI and jumping
            // past a match so matches never overlap: in "banana" with filter "ana", only positions
            // 1 to 4 are bolded and the later match at 3 is skipped.
            while (currentIndex < sourceLength)
            {
                var nextIndex = currentIndex + filterLength;
                if (nextIndex <= sourceLength)
                {
                    var subStr = source.Substring(currentIndex, filterLength);
                    
                    var compareResult = subStr.EqualsCI(filter);
                    if (compareResult)
                    {
                        var semiBoldTypefaceSpan = GetTypefaceSpan(context, Resource.Font.montserrat_bold);
                        spannable.SetSpan(semiBoldTypefaceSpan, currentIndex, nextIndex, SpanTypes.InclusiveInclusive);
                        currentIndex += filterLength;
                        continue;
                    }
                    
                    currentIndex++;   
                }
                else
                {
                    // Once fewer than filterLength characters remain, no window fits and the loop
                    // just steps to the end.
                    currentIndex++;
                }
            }
            
            target.SetTextFormatted(spannable);
        }

        public static SpannableStringBuilder GetBulletedString(List<string> listOfInputStrings)
        {
            var bulletSeparator = new SpannableStringBuilder();

            // Any() gives false for a null list, so a null or empty list returns an empty builder.
            if (listOfInputStrings.Any())
            {
                foreach (var inputString in listOfInputStrings)
                {
                    // The bullet span starts where this item's text begins and ends before the
                    // newline added next, so each line carries exactly one bullet; 20 is the gap
                    // in pixels between bullet and text, and the list ends with a trailing
                    // newline.
                    var bulletSeparatorLength = bulletSeparator.Length();
                    bulletSeparator.Append(inputString);
                    bulletSeparator.SetSpan(
                        new BulletSpan(20),
                        bulletSeparatorLength,
                        bulletSeparator.Length(),
                        SpanTypes.ExclusiveExclusive);
                    bulletSeparator.Append("\n");
                }
            }

            return bulletSeparator;
        }
    }
}
