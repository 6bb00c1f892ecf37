// Stand-in for the Android platform (Android.Text): editable text with spans, filters and watchers.
using System.Net;
using System.Text.RegularExpressions;
using Android.Runtime;
using Java.Lang;

namespace Android.Text
{
    [Flags]
    public enum SpanTypes
    {
        ExclusiveExclusive = 33,
        InclusiveInclusive = 18,
        Point = 2,
        Priority = 16711680,
        User = -16777216
    }

    [Flags]
    public enum InputTypes
    {
        Null = 0,
        ClassText = 1,
        ClassNumber = 2,
        ClassPhone = 3,
        ClassDatetime = 4,
        NumberFlagSigned = 4096,
        NumberFlagDecimal = 8192,
        NumberVariationPassword = 16,
        TextFlagCapCharacters = 4096,
        TextFlagCapWords = 8192,
        TextFlagCapSentences = 16384,
        TextFlagNoSuggestions = 524288,
        TextFlagMultiLine = 131072,
        TextVariationUri = 16,
        TextVariationEmailAddress = 32,
        TextVariationPersonName = 96,
        TextVariationPassword = 128,
        TextVariationVisiblePassword = 144,
    }

    [Register("android/text/Spanned", "", "Android.Text.ISpannedInvoker")]
    public interface ISpanned : ICharSequence
    {
        int GetSpanEnd(Java.Lang.Object tag);
        SpanTypes GetSpanFlags(Java.Lang.Object tag);
        int GetSpanStart(Java.Lang.Object tag);
        Java.Lang.Object[] GetSpans(int start, int end, Class type);
        int NextSpanTransition(int start, int limit, Class type);
    }

    [Register("android/text/Spannable", "", "Android.Text.ISpannableInvoker")]
    public interface ISpannable : ISpanned
    {
        void RemoveSpan(Java.Lang.Object what);
        void SetSpan(Java.Lang.Object what, int start, int end, SpanTypes flags);
    }

    [Register("android/text/Editable", "", "Android.Text.IEditableInvoker")]
    public interface IEditable : ISpannable, IAppendable
    {
        IEditable Append(ICharSequence text);
        IEditable Append(ICharSequence text, int start, int end);
        IEditable Append(char text);
        void Clear();
        void ClearSpans();
        IEditable Delete(int st, int en);
        IInputFilter[] GetFilters();
        IEditable Insert(int where, ICharSequence text);
        IEditable Insert(int where, ICharSequence text, int start, int end);
        IEditable Replace(int st, int en, ICharSequence text);
        IEditable Replace(int st, int en, ICharSequence source, int start, int end);
        void SetFilters(IInputFilter[] filters);
    }

    public static class IEditableExtensions
    {
        public static IEditable Append(this IEditable self, string text) => self.Append(new Java.Lang.String(text));
        public static IEditable Append(this IEditable self, string text, int start, int end) => self.Append(new Java.Lang.String(text), start, end);
        public static IEditable Insert(this IEditable self, int where, string text) => self.Insert(where, new Java.Lang.String(text));
        public static IEditable Insert(this IEditable self, int where, string text, int start, int end) => self.Insert(where, new Java.Lang.String(text), start, end);
        public static IEditable Replace(this IEditable self, int st, int en, string text) => self.Replace(st, en, new Java.Lang.String(text));
        public static IEditable Replace(this IEditable self, int st, int en, string text, int start, int end) => self.Replace(st, en, new Java.Lang.String(text), start, end);
    }

    [Register("android/text/InputFilter", "", "Android.Text.IInputFilterInvoker")]
    public interface IInputFilter : IJavaObject
    {
        ICharSequence FilterFormatted(ICharSequence source, int start, int end, ISpanned dest, int dstart, int dend);
    }

    [Register("android/text/TextWatcher", "", "Android.Text.ITextWatcherInvoker")]
    public interface ITextWatcher : INoCopySpan
    {
        void AfterTextChanged(IEditable s);
        void BeforeTextChanged(ICharSequence s, int start, int count, int after);
        void OnTextChanged(ICharSequence s, int start, int before, int count);
    }

    [Register("android/text/NoCopySpan", "", "Android.Text.INoCopySpanInvoker")]
    public interface INoCopySpan : IJavaObject
    {
    }

    [Register("android/text/InputFilter$LengthFilter", DoNotGenerateAcw = true)]
    public class InputFilterLengthFilter : Java.Lang.Object, IInputFilter
    {
        public InputFilterLengthFilter(int max) { Max = max; }

        public int Max { get; }

        /// <summary>
        /// Android's LengthFilter backs off one more character when the kept part would end on the
        /// first half of a surrogate pair. This stub cuts at keep regardless, so it can split a
        /// pair.
        /// </summary>
        public virtual ICharSequence FilterFormatted(ICharSequence source, int start, int end, ISpanned dest, int dstart, int dend)
        {
            var keep = Max - (dest.Length() - (dend - dstart));
            if (keep <= 0)
                return new Java.Lang.String("");
            if (keep >= end - start)
                return null;
            return source.SubSequenceFormatted(start, start + keep);
        }
    }

    [Register("android/text/InputFilter$AllCaps", DoNotGenerateAcw = true)]
    public class InputFilterAllCaps : Java.Lang.Object, IInputFilter
    {
        /// <summary>
        /// Android's AllCaps copies the source's spans onto the upper-cased text. This stub returns
        /// a plain string, so spans in the filtered range are lost.
        /// </summary>
        public virtual ICharSequence FilterFormatted(ICharSequence source, int start, int end, ISpanned dest, int dstart, int dend)
        {
            var text = source.ToString().Substring(start, end - start);
            return text == text.ToUpperInvariant() ? null : new Java.Lang.String(text.ToUpperInvariant());
        }
    }

    /// <summary>Text with spans. Spans move with the text when it is edited.</summary>
    public abstract class SpannedText : Java.Lang.Object, ISpannable
    {
        internal sealed class Span
        {
            public Java.Lang.Object What;
            public int Start;
            public int End;
            public SpanTypes Flags;
        }

        internal readonly List<Span> Spans = new List<Span>();
        internal System.Text.StringBuilder Chars = new System.Text.StringBuilder();

        public char CharAt(int index) => Chars[index];
        public int Length() => Chars.Length;
        public ICharSequence SubSequenceFormatted(int start, int end)
        {
            var sub = new SpannableString(new Java.Lang.String(Chars.ToString(start, end - start)));
            foreach (var s in Spans.Where(s => s.End > start && s.Start < end))
                sub.SetSpan(s.What, System.Math.Max(0, s.Start - start), System.Math.Min(end, s.End) - start, s.Flags);
            return sub;
        }

        public IEnumerator<char> GetEnumerator() => Chars.ToString().GetEnumerator();
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() => GetEnumerator();
        public override string ToString() => Chars.ToString();

        public virtual void SetSpan(Java.Lang.Object what, int start, int end, SpanTypes flags)
        {
            if (start < 0 || end > Chars.Length || start > end)
                throw new IndexOutOfBoundsException("setSpan (" + start + " ... " + end + ") ends beyond length " + Chars.Length);
            Spans.RemoveAll(s => ReferenceEquals(s.What, what));
            Spans.Add(new Span { What = what, Start = start, End = end, Flags = flags });
        }

        public void RemoveSpan(Java.Lang.Object what) => Spans.RemoveAll(s => ReferenceEquals(s.What, what));
        public int GetSpanStart(Java.Lang.Object tag) => Spans.FirstOrDefault(s => ReferenceEquals(s.What, tag))?.Start ?? -1;
        public int GetSpanEnd(Java.Lang.Object tag) => Spans.FirstOrDefault(s => ReferenceEquals(s.What, tag))?.End ?? -1;
        public SpanTypes GetSpanFlags(Java.Lang.Object tag) => Spans.FirstOrDefault(s => ReferenceEquals(s.What, tag))?.Flags ?? 0;

        /// <summary>
        /// Every span touching [start, end] is returned, including one that only meets the range at
        /// an edge. Android leaves out a non-empty span that only touches a non-empty query range
        /// at one end.
        /// </summary>
        public Java.Lang.Object[] GetSpans(int start, int end, Class type)
            => Spans.Where(s => s.Start <= end && s.End >= start && (type == null || type.Type.IsInstanceOfType(s.What))).Select(s => s.What).ToArray();

        public int NextSpanTransition(int start, int limit, Class type)
        {
            var next = limit;
            foreach (var s in Spans.Where(s => type == null || type.Type.IsInstanceOfType(s.What)))
            {
                if (s.Start > start && s.Start < next) next = s.Start;
                if (s.End > start && s.End < next) next = s.End;
            }
            return next;
        }

        internal void CopyFrom(ICharSequence text)
        {
            Chars.Append(text?.ToString());
            if (text is SpannedText spanned)
                foreach (var s in spanned.Spans)
                    Spans.Add(new Span { What = s.What, Start = s.Start, End = s.End, Flags = s.Flags });
        }
    }

    [Register("android/text/SpannableString", DoNotGenerateAcw = true)]
    public class SpannableString : SpannedText, ISpannable
    {
        public SpannableString(ICharSequence source) { CopyFrom(source); }
        public SpannableString(string source) { Chars.Append(source); }
        public static SpannableString ValueOf(ICharSequence source) => source as SpannableString ?? new SpannableString(source);
    }

    [Register("android/text/SpannedString", DoNotGenerateAcw = true)]
    public sealed class SpannedString : SpannedText, ISpanned
    {
        public SpannedString(ICharSequence source) { CopyFrom(source); }
    }

    internal interface ITextChangeSink
    {
        void Before(SpannableStringBuilder s, int start, int count, int after);
        void On(SpannableStringBuilder s, int start, int before, int count);
        void After(SpannableStringBuilder s);
        void SelectionChanged(int start, int end);
    }

    [Register("android/text/SpannableStringBuilder", DoNotGenerateAcw = true)]
    public class SpannableStringBuilder : SpannedText, IEditable
    {
        IInputFilter[] _filters = System.Array.Empty<IInputFilter>();

        public SpannableStringBuilder() { }
        public SpannableStringBuilder(ICharSequence text) { CopyFrom(text); }
        public SpannableStringBuilder(string text) { Chars.Append(text); }

        internal ITextChangeSink Sink { get; set; }
        internal int SelectionStart { get; set; }
        internal int SelectionEnd { get; set; }

        public IInputFilter[] GetFilters() => _filters;
        public void SetFilters(IInputFilter[] filters) => _filters = filters ?? System.Array.Empty<IInputFilter>();

        public IEditable Append(ICharSequence text) => Replace(Chars.Length, Chars.Length, text, 0, text.Length());
        public IEditable Append(ICharSequence text, int start, int end) => Replace(Chars.Length, Chars.Length, text, start, end);
        public IEditable Append(char text) => Append(new Java.Lang.String(text.ToString()));
        public SpannableStringBuilder Append(string text) => (SpannableStringBuilder)Append(new Java.Lang.String(text));
        public SpannableStringBuilder Append(ICharSequence text, Java.Lang.Object what, SpanTypes flags)
        {
            var start = Chars.Length;
            Append(text);
            SetSpan(what, start, Chars.Length, flags);
            return this;
        }
        IAppendable IAppendable.Append(char c) => Append(c);
        IAppendable IAppendable.Append(ICharSequence csq) => Append(csq);
        IAppendable IAppendable.Append(ICharSequence csq, int start, int end) => Append(csq, start, end);

        public void Clear() => Replace(0, Chars.Length, new Java.Lang.String(""), 0, 0);
        public void ClearSpans() => Spans.Clear();
        public IEditable Delete(int st, int en) => Replace(st, en, new Java.Lang.String(""), 0, 0);
        public IEditable Insert(int where, ICharSequence text) => Replace(where, where, text, 0, text.Length());
        public IEditable Insert(int where, ICharSequence text, int start, int end) => Replace(where, where, text, start, end);
        public IEditable Replace(int st, int en, ICharSequence text) => Replace(st, en, text, 0, text.Length());

        /// <summary>Replaces st..en with source[start..end] after the filters, telling the watchers before, on and after the change.</summary>
        public IEditable Replace(int st, int en, ICharSequence source, int start, int end)
        {
            foreach (var filter in _filters)
            {
                var replacement = filter.FilterFormatted(source, start, end, this, st, en);
                if (replacement != null)
                {
                    source = replacement;
                    start = 0;
                    end = replacement.Length();
                }
            }
            var inserted = source.ToString().Substring(start, end - start);
            var removed = en - st;
            if (removed == 0 && inserted.Length == 0)
                return this;
            // Watchers are reached only through Sink. An ITextWatcher set as a span gets no calls
            // here, whereas Android's SpannableStringBuilder calls each TextWatcher span before,
            // on and after the change.
            Sink?.Before(this, st, removed, inserted.Length);
            Chars.Remove(st, removed);
            Chars.Insert(st, inserted);
            var delta = inserted.Length - removed;
            // Spans move by Move alone, whatever their flags say. An insertion at a span's end
            // always grows the span, and one at its start never does. On Android, the inclusive
            // and exclusive flags decide this.
            foreach (var span in Spans.ToList())
            {
                span.Start = Move(span.Start, st, en, inserted.Length, delta);
                span.End = Move(span.End, st, en, inserted.Length, delta);
                if (span.End < span.Start)
                    Spans.Remove(span);
            }
            // Only spans lying wholly inside source[start..end] are copied, and only from a
            // SpannedText. Android clips spans that overlap the range to its edges.
            if (source is SpannedText spanned && !(source is SpannableStringBuilder b && b == this))
                foreach (var s in spanned.Spans.Where(s => s.Start >= start && s.End <= end && !(s.What is INoCopySpan)))
                    Spans.Add(new Span { What = s.What, Start = s.Start - start + st, End = s.End - start + st, Flags = s.Flags });
            SelectionStart = Move(SelectionStart, st, en, inserted.Length, delta);
            SelectionEnd = Move(SelectionEnd, st, en, inserted.Length, delta);
            Sink?.On(this, st, removed, inserted.Length);
            Sink?.After(this);
            return this;
        }

        static int Move(int point, int st, int en, int insertedLength, int delta)
        {
            if (point >= en)
                return point + delta;
            if (point > st)
                return st + insertedLength;
            return point;
        }

        /// <summary>Sets the whole text without filters or watchers (the TextView tells its watchers itself).</summary>
        internal void SetRaw(ICharSequence text)
        {
            Chars.Clear();
            Spans.Clear();
            CopyFrom(text);
            SelectionStart = SelectionEnd = System.Math.Min(SelectionEnd, Chars.Length);
        }
    }

    public class TextChangedEventArgs : EventArgs
    {
        public TextChangedEventArgs(IEnumerable<char> text, int start, int before, int after)
        {
            Text = text;
            Start = start;
            BeforeCount = before;
            AfterCount = after;
        }

        public IEnumerable<char> Text { get; }
        public int Start { get; }
        public int BeforeCount { get; }
        public int AfterCount { get; }
    }

    public class AfterTextChangedEventArgs : EventArgs
    {
        public AfterTextChangedEventArgs(IEditable editable) { Editable = editable; }
        public IEditable Editable { get; }
    }

    [Register("android/text/TextUtils", DoNotGenerateAcw = true)]
    public static class TextUtils
    {

        public static bool IsEmpty(string str) => string.IsNullOrEmpty(str);
        public static bool IsEmpty(ICharSequence str) => str == null || str.Length() == 0;

        public static void CopySpansFrom(ISpanned source, int start, int end, Class kind, ISpannable dest, int destoff)
        {
            foreach (var what in source.GetSpans(start, end, kind))
            {
                var st = System.Math.Max(source.GetSpanStart(what), start);
                var en = System.Math.Min(source.GetSpanEnd(what), end);
                // Android's copySpansFrom sets every clipped span and lets dest.SetSpan throw when
                // one falls past dest's end. This stub skips such spans silently.
                if (st - start + destoff <= dest.Length() && en - start + destoff <= dest.Length())
                    dest.SetSpan(what, st - start + destoff, en - start + destoff, source.GetSpanFlags(what));
            }
        }

        /// <summary>
        /// Android's concat returns an empty string for no arguments, the sole argument itself for
        /// one, and a plain String when no part is Spanned. This stub always builds a new
        /// SpannedString.
        /// </summary>
        public static ICharSequence ConcatFormatted(params ICharSequence[] text)
        {
            var builder = new SpannableStringBuilder();
            foreach (var t in text)
                builder.Append(t);
            return new SpannedString(builder);
        }

        public static string Join(string delimiter, IEnumerable<object> tokens) => string.Join(delimiter, tokens);
    }

    public enum FromHtmlOptions { ModeLegacy = 0, ModeCompact = 63 }

    /// <summary>HTML to text: tags dropped (br and p become line breaks), entities decoded; links kept as URLSpans.</summary>
    [Register("android/text/Html", DoNotGenerateAcw = true)]
    public static class Html
    {
        public static ISpanned FromHtml(string source) => FromHtml(source, FromHtmlOptions.ModeLegacy);

        /// <summary>
        /// The flags argument is ignored. On Android, legacy mode ends a paragraph with a blank
        /// line and compact mode with a single break. Tags such as b or i also become style spans
        /// there, which this stub never produces.
        /// </summary>
        public static ISpanned FromHtml(string source, FromHtmlOptions flags)
        {
            var builder = new SpannableStringBuilder();
            source ??= "";
            var position = 0;
            string href = null;
            var hrefStart = 0;
            foreach (Match tag in Regex.Matches(source, @"<(/?)([a-zA-Z0-9]+)([^>]*)>"))
            {
                builder.Append(WebUtility.HtmlDecode(Regex.Replace(source.Substring(position, tag.Index - position), @"\s+", " ")));
                position = tag.Index + tag.Length;
                var name = tag.Groups[2].Value.ToLowerInvariant();
                var closing = tag.Groups[1].Value == "/";
                if (name == "br" || (name == "p" && closing) || (name == "div" && closing))
                    builder.Append("\n");
                else if (name == "a" && !closing)
                {
                    href = Regex.Match(tag.Groups[3].Value, "href\\s*=\\s*[\"']([^\"']*)[\"']").Groups[1].Value;
                    hrefStart = builder.Length();
                }
                else if (name == "a" && closing && href != null)
                {
                    builder.SetSpan(new Android.Text.Style.URLSpan(href), hrefStart, builder.Length(), SpanTypes.ExclusiveExclusive);
                    href = null;
                }
            }
            builder.Append(WebUtility.HtmlDecode(Regex.Replace(source.Substring(position), @"\s+", " ")));
            return new SpannedString(builder);
        }
    }
}

namespace Java.Lang
{
    [Register("java/lang/Appendable", "", "Java.Lang.IAppendableInvoker")]
    public interface IAppendable : IJavaObject
    {
        IAppendable Append(char c);
        IAppendable Append(ICharSequence csq);
        IAppendable Append(ICharSequence csq, int start, int end);
    }

    [Register("java/lang/IndexOutOfBoundsException", DoNotGenerateAcw = true)]
    public class IndexOutOfBoundsException : RuntimeException
    {
        public IndexOutOfBoundsException() { }
        public IndexOutOfBoundsException(string message) : base(message) { }
    }

    [Register("java/lang/StringBuilder", DoNotGenerateAcw = true)]
    public sealed class StringBuilder : Object, ICharSequence
    {
        readonly System.Text.StringBuilder _builder;

        public StringBuilder() { _builder = new System.Text.StringBuilder(); }
        public StringBuilder(int capacity) { _builder = new System.Text.StringBuilder(capacity); }
        public StringBuilder(string str) { _builder = new System.Text.StringBuilder(str); }

        public StringBuilder Append(string str) { _builder.Append(str); return this; }
        public StringBuilder Append(char c) { _builder.Append(c); return this; }
        public StringBuilder Append(ICharSequence s) { _builder.Append(s?.ToString()); return this; }
        public StringBuilder Append(int i) { _builder.Append(i); return this; }
        public StringBuilder Insert(int offset, string str) { _builder.Insert(offset, str); return this; }
        /// <summary>
        /// Java's reverse keeps each surrogate pair in order; this char-by-char reversal splits
        /// them.
        /// </summary>
        public StringBuilder Reverse() { var chars = _builder.ToString().ToCharArray(); System.Array.Reverse(chars); _builder.Clear().Append(chars); return this; }
        public char CharAt(int index) => _builder[index];
        public int Length() => _builder.Length;
        public ICharSequence SubSequenceFormatted(int start, int end) => new String(_builder.ToString(start, end - start));
        public IEnumerator<char> GetEnumerator() => _builder.ToString().GetEnumerator();
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() => GetEnumerator();
        public override string ToString() => _builder.ToString();
    }
}
