// Stand-in for the Android platform (assorted Android.* and Java.* types the app names): plain, device-free answers.
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;

namespace Android
{
    public static class Manifest
    {
        public static class Permission
        {
            public const string Camera = "android.permission.CAMERA";
            public const string WriteExternalStorage = "android.permission.WRITE_EXTERNAL_STORAGE";
            public const string UseBiometric = "android.permission.USE_BIOMETRIC";
            public const string UseFingerprint = "android.permission.USE_FINGERPRINT";
            public const string Internet = "android.permission.INTERNET";
        }
    }
}

namespace Android.OS
{
    /// <summary>Public folders of the stand-in device's storage (under the device data folder).</summary>
    [Register("android/os/Environment", DoNotGenerateAcw = true)]
    public class Environment : Java.Lang.Object
    {
        public static string DirectoryDownloads => "Download";
        public static Java.IO.File ExternalStorageDirectory => new Java.IO.File(System.IO.Path.Combine(Android.Host.Device.DataDirectory, "sdcard"));
    }

    public enum ParcelFileMode { ReadOnly = 268435456, WriteOnly = 536870912, ReadWrite = 805306368 }

    [Register("android/os/ParcelFileDescriptor", DoNotGenerateAcw = true)]
    public class ParcelFileDescriptor : Java.Lang.Object
    {
        ParcelFileDescriptor(string path) { Path = path; }
        internal string Path { get; }

        /// <summary>
        /// The mode is ignored, so the descriptor cannot be written through, and a missing file
        /// always throws FileNotFoundException. Only the path is kept, for PdfRenderer to read.
        /// </summary>
        public static ParcelFileDescriptor Open(Java.IO.File file, ParcelFileMode mode)
        {
            if (!file.Exists())
                throw new Java.IO.FileNotFoundException(file.Path);
            return new ParcelFileDescriptor(file.Path);
        }

        public void Close() { }
    }
}

namespace Android.Provider
{
    [Register("android/provider/Settings", DoNotGenerateAcw = true)]
    public sealed class Settings : Java.Lang.Object
    {
        [Register("android/provider/Settings$Secure", DoNotGenerateAcw = true)]
        public sealed class Secure : Java.Lang.Object
        {
            public const string AndroidId = "android_id";

            /// <summary>The stand-in device's id is stable per data folder.</summary>
            public static string GetString(ContentResolver resolver, string name)
            {
                // Only android_id has a value in this stub. It is made once from the first 16 hex
                // digits of a new Guid and kept in a file under the device data folder. Any other
                // name gives null, unlike Android, which looks the name up in the secure settings.
                if (name != AndroidId)
                    return null;
                var file = System.IO.Path.Combine(Android.Host.Device.DataDirectory, "android_id");
                if (!File.Exists(file))
                {
                    Directory.CreateDirectory(Android.Host.Device.DataDirectory);
                    File.WriteAllText(file, Guid.NewGuid().ToString("N").Substring(0, 16));
                }
                return File.ReadAllText(file);
            }
        }
    }

    /// <summary>The media store of the stand-in device: inserts give files under the device's storage.</summary>
    [Register("android/provider/MediaStore", DoNotGenerateAcw = true)]
    public sealed class MediaStore : Java.Lang.Object
    {
        public interface IMediaColumns
        {
            public const string Title = "title";
            public const string MimeType = "mime_type";
            public const string RelativePath = "relative_path";
            public const string DisplayName = "_display_name";
        }

        public sealed class Downloads
        {
            public static Android.Net.Uri ExternalContentUri => Android.Net.Uri.Parse("content://media/external/downloads");
        }

        public sealed class Images
        {
            public sealed class Media
            {
                public static Android.Net.Uri ExternalContentUri => Android.Net.Uri.Parse("content://media/external/images/media");
            }
        }
    }
}

namespace Android.Content
{
    [Register("android/content/ContentValues", DoNotGenerateAcw = true)]
    public sealed class ContentValues : Java.Lang.Object
    {
        readonly Dictionary<string, object> _values = new Dictionary<string, object>();
        public void Put(string key, string value) => _values[key] = value;
        public void Put(string key, int value) => _values[key] = value;
        public void Put(string key, long value) => _values[key] = value;
        public void Put(string key, bool value) => _values[key] = value;
        public string GetAsString(string key) => _values.TryGetValue(key, out var v) ? v?.ToString() : null;
        public bool ContainsKey(string key) => _values.ContainsKey(key);
        public int Size() => _values.Count;
    }

    public partial class ContentResolver
    {
        /// <summary>A content insert makes a file under the device storage; its file URI is returned.</summary>
        public Android.Net.Uri Insert(Android.Net.Uri url, ContentValues values)
        {
            var folder = values.GetAsString(Android.Provider.MediaStore.IMediaColumns.RelativePath) ?? url.LastPathSegment ?? "media";
            var name = values.GetAsString(Android.Provider.MediaStore.IMediaColumns.Title) ?? values.GetAsString(Android.Provider.MediaStore.IMediaColumns.DisplayName) ?? Guid.NewGuid().ToString("N");
            var dir = System.IO.Path.Combine(Android.OS.Environment.ExternalStorageDirectory.Path, folder);
            Directory.CreateDirectory(dir);
            return Android.Net.Uri.FromFile(new Java.IO.File(System.IO.Path.Combine(dir, name)));
        }
    }
}

namespace Android.App
{
    [Register("android/app/ActivityManager", DoNotGenerateAcw = true)]
    public class ActivityManager : Java.Lang.Object
    {
        [Register("android/app/ActivityManager$TaskDescription", DoNotGenerateAcw = true)]
        public class TaskDescription : Java.Lang.Object
        {
            /// <summary>
            /// iconRes and colorPrimary are ignored; only the label is kept.
            /// </summary>
            public TaskDescription(string label, int iconRes, Color colorPrimary) { Label = label; }
            public TaskDescription(string label) { Label = label; }
            public string Label { get; }
        }
    }

    public partial class Activity
    {
        public ActivityManager.TaskDescription TaskDescription { get; private set; }
        public void SetTaskDescription(ActivityManager.TaskDescription taskDescription) => TaskDescription = taskDescription;
    }

    /// <summary>A date dialog: the host sets the date on its DatePicker and presses the positive button.</summary>
    [Register("android/app/DatePickerDialog", DoNotGenerateAcw = true)]
    public class DatePickerDialog : AlertDialog
    {
        readonly EventHandler<DateSetEventArgs> _callBack;

        public DatePickerDialog(Context context, EventHandler<DateSetEventArgs> callBack, int year, int monthOfYear, int dayOfMonth)
            : this(context, 0, callBack, year, monthOfYear, dayOfMonth) { }

        public DatePickerDialog(Context context, int theme, EventHandler<DateSetEventArgs> callBack, int year, int monthOfYear, int dayOfMonth)
            : base(context, new AlertParams())
        {
            _callBack = callBack;
            DatePicker = new DatePicker(context);
            DatePicker.UpdateDate(year, monthOfYear, dayOfMonth);
            SetView(DatePicker);
            SetButton((int)DialogButtonType.Positive, "OK", (s, e) => _callBack?.Invoke(this, new DateSetEventArgs(DatePicker, DatePicker.Year, DatePicker.Month, DatePicker.DayOfMonth)));
        }

        public DatePicker DatePicker { get; }
        public void UpdateDate(int year, int month, int dayOfMonth) => DatePicker.UpdateDate(year, month, dayOfMonth);

        public class DateSetEventArgs : EventArgs
        {
            public DateSetEventArgs(DatePicker view, int year, int monthOfYear, int dayOfMonth)
            {
                View = view;
                Year = year;
                MonthOfYear = monthOfYear;
                DayOfMonth = dayOfMonth;
            }

            public DatePicker View { get; }
            public int Year { get; }
            public int MonthOfYear { get; }
            public int DayOfMonth { get; }
            public DateTime Date => new DateTime(Year, MonthOfYear + 1, DayOfMonth);
        }
    }
}

namespace Android.Widget
{
    /// <summary>A date picker (month 0-based as in Java); dates outside MinDate/MaxDate are clamped.</summary>
    [Register("android/widget/DatePicker", DoNotGenerateAcw = true)]
    public class DatePicker : FrameLayout
    {
        DateTime _date = DateTime.Today;

        public DatePicker(Context context) : base(context) { }
        public DatePicker(Context context, IAttributeSet attrs) : base(context, attrs) { }
        protected DatePicker(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        /// <summary>
        /// With MinDate and MaxDate left at these defaults, no date is clamped. Android's
        /// DatePicker limits dates to 1900-01-01 through 2100-12-31 by default.
        /// </summary>
        public long MinDate { get; set; } = long.MinValue;
        public long MaxDate { get; set; } = long.MaxValue;
        public int Year => _date.Year;
        public int Month => _date.Month - 1;
        public int DayOfMonth => _date.Day;
        public DateTime DateTime => _date;

        public void UpdateDate(int year, int month, int dayOfMonth)
        {
            var date = new DateTime(year, month + 1, dayOfMonth);
            var millis = new DateTimeOffset(date).ToUnixTimeMilliseconds();
            if (millis < MinDate)
                date = DateTimeOffset.FromUnixTimeMilliseconds(MinDate).LocalDateTime.Date;
            if (millis > MaxDate)
                date = DateTimeOffset.FromUnixTimeMilliseconds(MaxDate).LocalDateTime.Date;
            _date = date;
        }
    }

    [Register("android/widget/ViewAnimator", DoNotGenerateAcw = true)]
    public class ViewAnimator : FrameLayout
    {
        public ViewAnimator(Context context) : base(context) { }
        public ViewAnimator(Context context, IAttributeSet attrs) : base(context, attrs) { }
        protected ViewAnimator(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        /// <summary>
        /// Setting this changes only the index: no child's visibility changes and an out-of-range
        /// index is kept as it is. Android's setDisplayedChild shows that child, hides the others
        /// and wraps the index into range.
        /// </summary>
        public int DisplayedChild { get; set; }
        public View CurrentView => GetChildAt(DisplayedChild);
        public Android.Views.Animations.Animation InAnimation { get; set; }
        public Android.Views.Animations.Animation OutAnimation { get; set; }
        public void ShowNext() => DisplayedChild = ChildCount == 0 ? 0 : (DisplayedChild + 1) % ChildCount;
    }

    /// <summary>Two child views made by its factory; each new value goes to the next one, which is shown.</summary>
    [Register("android/widget/ViewSwitcher", DoNotGenerateAcw = true)]
    public class ViewSwitcher : ViewAnimator
    {
        public ViewSwitcher(Context context) : base(context) { }
        public ViewSwitcher(Context context, IAttributeSet attrs) : base(context, attrs) { }
        protected ViewSwitcher(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public View NextView => GetChildAt(DisplayedChild == 0 ? 1 : 0);

        public void SetFactory(IViewFactory factory)
        {
            while (ChildCount < 2)
                AddView(factory.MakeView());
            for (var i = 0; i < ChildCount; i++)
                GetChildAt(i).Visibility = i == DisplayedChild ? ViewStates.Visible : ViewStates.Gone;
        }

        public void Reset()
        {
            // Only the index goes back to 0; Android's ViewSwitcher.reset also hides both
            // children.
            DisplayedChild = 0;
        }

        [Register("android/widget/ViewSwitcher$ViewFactory", "", "Android.Widget.ViewSwitcher/IViewFactoryInvoker")]
        public interface IViewFactory : IJavaObject
        {
            View MakeView();
        }
    }

    [Register("android/widget/TextSwitcher", DoNotGenerateAcw = true)]
    public class TextSwitcher : ViewSwitcher
    {
        public TextSwitcher(Context context) : base(context) { }
        public TextSwitcher(Context context, IAttributeSet attrs) : base(context, attrs) { }
        protected TextSwitcher(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public void SetText(string text)
        {
            if (NextView is TextView next)
            {
                next.Text = text;
                ShowNext();
                for (var i = 0; i < ChildCount; i++)
                    GetChildAt(i).Visibility = i == DisplayedChild ? ViewStates.Visible : ViewStates.Gone;
            }
        }

        public void SetCurrentText(string text)
        {
            if (CurrentView is TextView current)
                current.Text = text;
        }
    }
}

namespace Android.Graphics
{
    public enum BlendMode { Clear, Src, Dst, SrcOver, DstOver, SrcIn, DstIn, SrcOut, DstOut, SrcAtop, DstAtop, Xor, Plus, Modulate, Screen, Overlay, Darken, Lighten, Multiply }

    [Register("android/graphics/BlendModeColorFilter", DoNotGenerateAcw = true)]
    public class BlendModeColorFilter : ColorFilter
    {
        public BlendModeColorFilter(Color color, BlendMode mode) { Color = color; Mode = mode; }
        public Color Color { get; }
        public BlendMode Mode { get; }
    }

    [Register("android/graphics/Insets", DoNotGenerateAcw = true)]
    public sealed class Insets : Java.Lang.Object
    {
        public int Left { get; internal set; }
        public int Top { get; internal set; }
        public int Right { get; internal set; }
        public int Bottom { get; internal set; }
    }
}

namespace Android.Graphics.Pdf
{
    public enum PdfRenderMode { ForDisplay = 1, ForPrint = 2 }

    /// <summary>Counts the pages of a PDF (its "/Type /Page" objects); rendering leaves the bitmap as it is.</summary>
    [Register("android/graphics/pdf/PdfRenderer", DoNotGenerateAcw = true)]
    public sealed class PdfRenderer : Java.Lang.Object
    {
        public PdfRenderer(ParcelFileDescriptor input)
        {
            var text = System.Text.Encoding.Latin1.GetString(File.ReadAllBytes(input.Path));
            if (!text.StartsWith("%PDF"))
                throw new Java.IO.IOException("file not in PDF format or corrupted");
            PageCount = System.Text.RegularExpressions.Regex.Matches(text, @"/Type\s*/Page(?!s)").Count;
        }

        public int PageCount { get; }
        public Page OpenPage(int index) => index >= 0 && index < PageCount ? new Page() : throw new Java.Lang.IllegalArgumentException("Invalid page index");
        public void Close() { }

        /// <summary>A page of A4 size in points.</summary>
        [Register("android/graphics/pdf/PdfRenderer$Page", DoNotGenerateAcw = true)]
        public sealed class Page : Java.Lang.Object
        {
            /// <summary>
            /// Every page reports 595 by 842 points whatever the PDF holds, unlike Android's
            /// renderer, which gives each page its own size.
            /// </summary>
            public int Width => 595;
            public int Height => 842;
            public void Render(Bitmap destination, Rect destClip, Matrix transform, PdfRenderMode renderMode) { }
            public void Close() { }
        }
    }
}

namespace Android.Graphics.Drawables
{
    [Register("android/graphics/drawable/Animatable", "", "Android.Graphics.Drawables.IAnimatableInvoker")]
    public interface IAnimatable : IJavaObject
    {
        bool IsRunning { get; }
        void Start();
        void Stop();
    }
}

namespace Android.Hardware.Biometrics
{
    public enum BiometricCode
    {
        Success = 0,
        ErrorHwUnavailable = 1,
        ErrorNoneEnrolled = 11,
        ErrorNoHardware = 12,
        ErrorSecurityUpdateRequired = 15
    }

    /// <summary>The stand-in device has no biometric hardware, unless the host gave it a fingerprint (Device.Fingerprint).</summary>
    [Register("android/hardware/biometrics/BiometricManager", DoNotGenerateAcw = true)]
    public class BiometricManager : Java.Lang.Object
    {
        public BiometricCode CanAuthenticate() => Android.Host.Device.Fingerprint ? BiometricCode.Success : BiometricCode.ErrorNoHardware;
        /// <summary>
        /// The authenticators argument is ignored, so the answer depends only on
        /// Device.Fingerprint. Android checks support for the requested authenticator types.
        /// </summary>
        public BiometricCode CanAuthenticate(int authenticators) => CanAuthenticate();
    }
}

namespace Android.Util
{
    [Register("android/util/Size", DoNotGenerateAcw = true)]
    public sealed class Size : Java.Lang.Object
    {
        public Size(int width, int height) { Width = width; Height = height; }
        public int Width { get; }
        public int Height { get; }
        public override string ToString() => Width + "x" + Height;
    }
}

namespace Android.Views
{
    [Flags]
    public enum StatusBarVisibility
    {
        Visible = 0,
        Hidden = 1,
        LightStatusBar = 8192
    }

    public enum ImportantForAutofill { Auto = 0, Yes = 1, No = 2, YesExcludeDescendants = 4, NoExcludeDescendants = 8 }

    [Register("android/view/WindowInsets", DoNotGenerateAcw = true)]
    public sealed class WindowInsets : Java.Lang.Object
    {
        /// <summary>The stand-in screen has no navigation bar or cutout: all insets are 0.</summary>
        public Insets GetInsetsIgnoringVisibility(int typeMask) => new Insets();

        public static class Type
        {
            public static int NavigationBars() => 2;
            public static int DisplayCutout() => 128;
        }
    }

    [Register("android/view/WindowMetrics", DoNotGenerateAcw = true)]
    public sealed class WindowMetrics : Java.Lang.Object
    {
        /// <summary>
        /// Current and maximum metrics both report a fixed 1080 by 2340 window. Android reports the
        /// actual window size and orientation.
        /// </summary>
        public Rect Bounds { get; } = new Rect(0, 0, 1080, 2340);
        public WindowInsets WindowInsets { get; } = new WindowInsets();
    }

    public partial interface IWindowManager
    {
        WindowMetrics CurrentWindowMetrics { get; }
        WindowMetrics MaximumWindowMetrics { get; }
    }

    internal sealed partial class WindowManagerImpl
    {
        public WindowMetrics CurrentWindowMetrics { get; } = new WindowMetrics();
        public WindowMetrics MaximumWindowMetrics { get; } = new WindowMetrics();
    }

    [Register("android/view/ActionMode", DoNotGenerateAcw = true)]
    public abstract class ActionMode : Java.Lang.Object
    {
        public abstract void Finish();

        [Register("android/view/ActionMode$Callback", "", "Android.Views.ActionMode/ICallbackInvoker")]
        public interface ICallback : IJavaObject
        {
            bool OnActionItemClicked(ActionMode mode, IMenuItem item);
            bool OnCreateActionMode(ActionMode mode, IMenu menu);
            void OnDestroyActionMode(ActionMode mode);
            bool OnPrepareActionMode(ActionMode mode, IMenu menu);
        }
    }
}

namespace Android.Text.Style
{
    [Register("android/text/style/MetricAffectingSpan", DoNotGenerateAcw = true)]
    public abstract class MetricAffectingSpan : CharacterStyle
    {
        public abstract void UpdateMeasureState(Android.Graphics.TextPaint textPaint);
        public abstract void UpdateDrawState(Android.Graphics.TextPaint tp);
    }

    [Register("android/text/style/StrikethroughSpan", DoNotGenerateAcw = true)]
    public class StrikethroughSpan : CharacterStyle { }

    [Register("android/text/style/SuperscriptSpan", DoNotGenerateAcw = true)]
    public class SuperscriptSpan : CharacterStyle { }

    [Register("android/text/style/BulletSpan", DoNotGenerateAcw = true)]
    public class BulletSpan : CharacterStyle
    {
        public BulletSpan() { }
        public BulletSpan(int gapWidth) { }
        public BulletSpan(int gapWidth, Color color) { }
        public BulletSpan(int gapWidth, Color color, int bulletRadius) { }
    }
}

namespace Android.Animation
{
    /// <summary>An animator of one property of a target; it ends at once with the last value set (see Animator).</summary>
    [Register("android/animation/ObjectAnimator", DoNotGenerateAcw = true)]
    public sealed class ObjectAnimator : Animator
    {
        Java.Lang.Object _target;
        string _property;
        float[] _values;

        public static ObjectAnimator OfFloat(Java.Lang.Object target, string propertyName, params float[] values)
            => new ObjectAnimator { _target = target, _property = propertyName, _values = values };

        protected override void Apply()
        {
            if (_target == null || _values == null || _values.Length == 0)
                return;
            // Only a writable C# property of type float is set, named by upper-casing the first
            // letter of the property name, and only to the last value. Other names do nothing,
            // whereas Android's ObjectAnimator calls the target's setter over the animation's
            // duration.
            var property = _target.GetType().GetProperty(char.ToUpperInvariant(_property[0]) + _property.Substring(1));
            if (property != null && property.CanWrite && property.PropertyType == typeof(float))
                property.SetValue(_target, _values[^1]);
        }
    }

    /// <summary>Plays its animators one after the other (each ends at once), then ends.</summary>
    [Register("android/animation/AnimatorSet", DoNotGenerateAcw = true)]
    public sealed class AnimatorSet : Animator
    {
        readonly List<Animator> _items = new List<Animator>();

        public void PlaySequentially(params Animator[] items) { _items.Clear(); _items.AddRange(items); }

        protected override void Apply()
        {
            foreach (var a in _items)
                a.Start();
        }
    }
}

namespace Java.Lang
{
    [Register("java/lang/UnsupportedOperationException", DoNotGenerateAcw = true)]
    public class UnsupportedOperationException : RuntimeException
    {
        public UnsupportedOperationException() { }
        public UnsupportedOperationException(string message) : base(message) { }
    }

    [Register("java/lang/NullPointerException", DoNotGenerateAcw = true)]
    public class NullPointerException : RuntimeException
    {
        public NullPointerException() { }
        public NullPointerException(string message) : base(message) { }
    }

    [Register("java/lang/Character", DoNotGenerateAcw = true)]
    public sealed class Character : Object
    {
        public static bool IsDigit(char ch) => char.IsDigit(ch);
        public static bool IsLetter(char ch) => char.IsLetter(ch);
        public static bool IsLetterOrDigit(char ch) => char.IsLetterOrDigit(ch);
        public static bool IsWhitespace(char ch) => char.IsWhiteSpace(ch);
    }
}

namespace Java.Util
{
    public enum CalendarField { Era = 0, Year = 1, Month = 2, WeekOfYear = 3, DayOfMonth = 5, Date = 5, DayOfYear = 6, DayOfWeek = 7, HourOfDay = 11, Hour = 10, Minute = 12, Second = 13, Millisecond = 14 }

    /// <summary>A calendar on the local time zone (Gregorian), as Calendar.getInstance() gives.</summary>
    [Register("java/util/Calendar", DoNotGenerateAcw = true)]
    public class Calendar : Java.Lang.Object
    {
        DateTime _time = DateTime.Now;

        public static Calendar Instance => new Calendar();

        public long TimeInMillis
        {
            get => new DateTimeOffset(_time).ToUnixTimeMilliseconds();
            set => _time = DateTimeOffset.FromUnixTimeMilliseconds(value).LocalDateTime;
        }

        public void Add(CalendarField field, int amount)
        {
            _time = field switch
            {
                CalendarField.Year => _time.AddYears(amount),
                CalendarField.Month => _time.AddMonths(amount),
                CalendarField.WeekOfYear => _time.AddDays(7 * amount),
                CalendarField.DayOfMonth or CalendarField.DayOfYear or CalendarField.DayOfWeek => _time.AddDays(amount),
                CalendarField.Hour or CalendarField.HourOfDay => _time.AddHours(amount),
                CalendarField.Minute => _time.AddMinutes(amount),
                CalendarField.Second => _time.AddSeconds(amount),
                CalendarField.Millisecond => _time.AddMilliseconds(amount),
                _ => throw new Java.Lang.IllegalArgumentException("field " + field)
            };
        }

        /// <summary>
        /// WeekOfYear and Era throw here, though Android's Calendar returns values for both.
        /// </summary>
        public int Get(CalendarField field) => field switch
        {
            CalendarField.Year => _time.Year,
            CalendarField.Month => _time.Month - 1,
            CalendarField.DayOfMonth => _time.Day,
            CalendarField.DayOfYear => _time.DayOfYear,
            CalendarField.DayOfWeek => (int)_time.DayOfWeek + 1,
            CalendarField.HourOfDay => _time.Hour,
            CalendarField.Hour => _time.Hour % 12,
            CalendarField.Minute => _time.Minute,
            CalendarField.Second => _time.Second,
            CalendarField.Millisecond => _time.Millisecond,
            _ => throw new Java.Lang.IllegalArgumentException("field " + field)
        };

        /// <summary>
        /// Milliseconds are reset to 0, and a month or day out of range throws
        /// ArgumentOutOfRangeException. Android's lenient Calendar keeps the milliseconds and rolls
        /// such values over, e.g. month 12 becomes January of the next year.
        /// </summary>
        public void Set(int year, int month, int date) => _time = new DateTime(year, month + 1, date, _time.Hour, _time.Minute, _time.Second);
    }
}
