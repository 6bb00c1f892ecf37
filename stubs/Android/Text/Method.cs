// Stand-in for the Android platform (Android.Text.Method, Android.Text.Style, text layout): markers kept on the text views.
using Android.Graphics;
using Android.Runtime;
using Android.Views;
using Android.Widget;

namespace Android.Text.Method
{
    [Register("android/text/method/MovementMethod", "", "Android.Text.Method.IMovementMethodInvoker")]
    public interface IMovementMethod : IJavaObject { }

    [Register("android/text/method/TransformationMethod", "", "Android.Text.Method.ITransformationMethodInvoker")]
    public interface ITransformationMethod : IJavaObject
    {
        Java.Lang.ICharSequence GetTransformationFormatted(Java.Lang.ICharSequence source, View view);
        void OnFocusChanged(View view, Java.Lang.ICharSequence sourceText, bool focused, Android.Views.FocusSearchDirection direction, Rect previouslyFocusedRect);
    }

    [Register("android/text/method/KeyListener", "", "Android.Text.Method.IKeyListenerInvoker")]
    public interface IKeyListener : IJavaObject { }

    [Register("android/text/method/LinkMovementMethod", DoNotGenerateAcw = true)]
    public class LinkMovementMethod : Java.Lang.Object, IMovementMethod
    {
        public static IMovementMethod Instance { get; } = new LinkMovementMethod();
    }

    [Register("android/text/method/ScrollingMovementMethod", DoNotGenerateAcw = true)]
    public class ScrollingMovementMethod : Java.Lang.Object, IMovementMethod
    {
    }

    [Register("android/text/method/PasswordTransformationMethod", DoNotGenerateAcw = true)]
    public class PasswordTransformationMethod : Java.Lang.Object, ITransformationMethod
    {
        public static PasswordTransformationMethod Instance { get; } = new PasswordTransformationMethod();

        /// <summary>Each character shown as a dot.</summary>
        public virtual Java.Lang.ICharSequence GetTransformationFormatted(Java.Lang.ICharSequence source, View view) => new Java.Lang.String(new string('\u2022', source?.Length() ?? 0));
        public virtual void OnFocusChanged(View view, Java.Lang.ICharSequence sourceText, bool focused, Android.Views.FocusSearchDirection direction, Rect previouslyFocusedRect) { }
    }

    [Register("android/text/method/HideReturnsTransformationMethod", DoNotGenerateAcw = true)]
    public class HideReturnsTransformationMethod : Java.Lang.Object, ITransformationMethod
    {
        public static HideReturnsTransformationMethod Instance { get; } = new HideReturnsTransformationMethod();

        public virtual Java.Lang.ICharSequence GetTransformationFormatted(Java.Lang.ICharSequence source, View view) => new Java.Lang.String((source?.ToString() ?? "").Replace('\r', '\uFEFF'));
        public virtual void OnFocusChanged(View view, Java.Lang.ICharSequence sourceText, bool focused, Android.Views.FocusSearchDirection direction, Rect previouslyFocusedRect) { }
    }

    [Register("android/text/method/DigitsKeyListener", DoNotGenerateAcw = true)]
    public class DigitsKeyListener : Java.Lang.Object, IKeyListener
    {
        DigitsKeyListener(string accepted) { Accepted = accepted; }
        internal string Accepted { get; }
        public static DigitsKeyListener GetInstance(string accepted) => new DigitsKeyListener(accepted);
    }
}

namespace Android.Text.Style
{
    [Register("android/text/style/CharacterStyle", DoNotGenerateAcw = true)]
    public abstract class CharacterStyle : Java.Lang.Object
    {
    }

    [Register("android/text/style/ForegroundColorSpan", DoNotGenerateAcw = true)]
    public class ForegroundColorSpan : CharacterStyle
    {
        public ForegroundColorSpan(Color color) { ForegroundColor = color.ToArgb(); }
        public ForegroundColorSpan(int color) { ForegroundColor = color; }
        public int ForegroundColor { get; }
    }

    [Register("android/text/style/BackgroundColorSpan", DoNotGenerateAcw = true)]
    public class BackgroundColorSpan : CharacterStyle
    {
        /// <summary>
        /// The color is dropped here, while the platform span keeps it and reports it through
        /// BackgroundColor.
        /// </summary>
        public BackgroundColorSpan(Color color) { }
    }

    [Register("android/text/style/UnderlineSpan", DoNotGenerateAcw = true)]
    public class UnderlineSpan : CharacterStyle
    {
    }

    [Register("android/text/style/StyleSpan", DoNotGenerateAcw = true)]
    public class StyleSpan : CharacterStyle
    {
        public StyleSpan(TypefaceStyle style) { Style = style; }
        public TypefaceStyle Style { get; }
    }

    [Register("android/text/style/TypefaceSpan", DoNotGenerateAcw = true)]
    public class TypefaceSpan : MetricAffectingSpan
    {
        public TypefaceSpan(string family) { Family = family; }
        public TypefaceSpan(Typeface typeface) { Typeface = typeface; }
        public string Family { get; }
        public Typeface Typeface { get; }
        public override void UpdateDrawState(TextPaint ds) { }
        public override void UpdateMeasureState(TextPaint paint) { }
    }

    [Register("android/text/style/AbsoluteSizeSpan", DoNotGenerateAcw = true)]
    public class AbsoluteSizeSpan : CharacterStyle
    {
        public AbsoluteSizeSpan(int size) { Size = size; }
        /// <summary>
        /// The dip flag is ignored, so Size is the same either way. The platform span keeps the
        /// flag in Dip and then reads the size as density-independent pixels.
        /// </summary>
        public AbsoluteSizeSpan(int size, bool dip) { Size = size; }
        public int Size { get; }
    }

    [Register("android/text/style/RelativeSizeSpan", DoNotGenerateAcw = true)]
    public class RelativeSizeSpan : CharacterStyle
    {
        /// <summary>
        /// The proportion is dropped, where the platform span keeps it as SizeChange.
        /// </summary>
        public RelativeSizeSpan(float proportion) { }
    }

    /// <summary>A tappable part of a text: with a LinkMovementMethod on its text view a tap on its words calls OnClick; hosts tap it with Device.ClickSpan.</summary>
    [Register("android/text/style/ClickableSpan", DoNotGenerateAcw = true)]
    public abstract class ClickableSpan : CharacterStyle
    {
        public abstract void OnClick(View widget);
        public virtual void UpdateDrawState(TextPaint ds) { }
    }

    [Register("android/text/style/URLSpan", DoNotGenerateAcw = true)]
    public class URLSpan : ClickableSpan
    {
        public URLSpan(string url) { URL = url; }
        public string URL { get; }

        public override void OnClick(View widget)
            => widget.Context.StartActivity(new Android.Content.Intent(Android.Content.Intent.ActionView, Android.Net.Uri.Parse(URL)));
    }
}

namespace Android.Text
{
    /// <summary>Line layout of a text view: one line per '\n' (no wrapping).</summary>
    [Register("android/text/Layout", DoNotGenerateAcw = true)]
    public class Layout : Java.Lang.Object
    {
        readonly TextView _view;

        internal Layout(TextView view) { _view = view; }

        string[] Lines => _view.Text.Split('\n');
        public int LineCount => Lines.Length;
        /// <summary>
        /// Every line counts as exactly TextSize tall, with none of the platform's line spacing or
        /// padding.
        /// </summary>
        public int Height => LineCount * (int)_view.TextSize;
    }

    [Register("android/text/TextDirectionHeuristic", "", "Android.Text.ITextDirectionHeuristicInvoker")]
    public interface TextDirectionHeuristic : IJavaObject { }
}

namespace Android.Views.InputMethods
{
    [Flags]
    public enum HideSoftInputFlags { None = 0, ImplicitOnly = 1, NotAlways = 2 }

    [Flags]
    public enum ShowFlags { None = 0, Implicit = 1, Forced = 2 }

    /// <summary>The soft keyboard: only whether it is shown, and for which view.</summary>
    [Register("android/view/inputmethod/InputMethodManager", DoNotGenerateAcw = true)]
    public class InputMethodManager : Java.Lang.Object
    {
        public bool IsActive() => ShownFor != null;
        internal View ShownFor { get; private set; }

        public bool ShowSoftInput(View view, ShowFlags flags) { ShownFor = view; return true; }
        /// <summary>
        /// Does nothing here and leaves ShownFor as it is, where the platform shows or hides the
        /// keyboard.
        /// </summary>
        public void ToggleSoftInput(ShowFlags showFlags, HideSoftInputFlags hideFlags) { }
        /// <summary>
        /// The window token is ignored, so any shown keyboard is hidden. The platform hides it only
        /// when the token belongs to the window the keyboard serves.
        /// </summary>
        public bool HideSoftInputFromWindow(Android.OS.IBinder windowToken, HideSoftInputFlags flags) { var shown = ShownFor != null; ShownFor = null; return shown; }
    }
}
