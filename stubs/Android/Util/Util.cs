// Stand-in for the Android platform (Android.Util): attribute sets, display metrics, units, log, Base64.
using Android.Runtime;

namespace Android.Util
{
    [Register("android/util/AttributeSet", "", "Android.Util.IAttributeSetInvoker")]
    public interface IAttributeSet : IJavaObject
    {
        int AttributeCount { get; }
        string ClassAttribute { get; }
        string IdAttribute { get; }
        string PositionDescription { get; }
        int StyleAttribute { get; }
        string GetAttributeName(int index);
        string GetAttributeValue(int index);
        string GetAttributeValue(string @namespace, string name);
        bool GetAttributeBooleanValue(string @namespace, string attribute, bool defaultValue);
        int GetAttributeIntValue(string @namespace, string attribute, int defaultValue);
        float GetAttributeFloatValue(string @namespace, string attribute, float defaultValue);
        int GetAttributeResourceValue(string @namespace, string attribute, int defaultValue);
        int GetAttributeUnsignedIntValue(string @namespace, string attribute, int defaultValue);
        int GetAttributeNameResource(int index);
    }

    /// <summary>The stand-in device's screen: 1080 x 2340 pixels, density 3 (480 dpi).</summary>
    [Register("android/util/DisplayMetrics", DoNotGenerateAcw = true)]
    public class DisplayMetrics : Java.Lang.Object
    {
        public const int DensityDefault = 160;

        public float Density { get; set; } = 3f;
        public float ScaledDensity { get; set; } = 3f;
        public int DensityDpi { get; set; } = 480;
        public int WidthPixels { get; set; } = 1080;
        public int HeightPixels { get; set; } = 2340;
        public float Xdpi { get; set; } = 480f;
        public float Ydpi { get; set; } = 480f;

        public void SetTo(DisplayMetrics o)
        {
            Density = o.Density;
            ScaledDensity = o.ScaledDensity;
            DensityDpi = o.DensityDpi;
            WidthPixels = o.WidthPixels;
            HeightPixels = o.HeightPixels;
            Xdpi = o.Xdpi;
            Ydpi = o.Ydpi;
        }
    }

    public enum ComplexUnitType
    {
        Dip = 1,
        Sp = 2,
        Pt = 3,
        In = 4,
        Mm = 5
    }

    [Register("android/util/TypedValue", DoNotGenerateAcw = true)]
    public class TypedValue : Java.Lang.Object
    {
        public int Data { get; set; }
        public int ResourceId { get; set; }
        public DataType Type { get; set; }

        public static float ApplyDimension(ComplexUnitType unit, float value, DisplayMetrics metrics) => unit switch
        {
            ComplexUnitType.Dip => value * metrics.Density,
            ComplexUnitType.Sp => value * metrics.ScaledDensity,
            ComplexUnitType.Pt => value * metrics.Xdpi / 72f,
            ComplexUnitType.In => value * metrics.Xdpi,
            ComplexUnitType.Mm => value * metrics.Xdpi / 25.4f,
            _ => value
        };
    }

    public enum DataType { Null = 0, Reference = 1, String = 3, Float = 4, Dimension = 5, IntDec = 16, IntColorArgb8 = 28 }


    /// <summary>Log lines go to the .NET trace (logcat has no reader here).</summary>
    [Register("android/util/Log", DoNotGenerateAcw = true)]
    public static class Log
    {
        static int Write(string level, string tag, string msg)
        {
            System.Diagnostics.Trace.WriteLine(level + "/" + tag + ": " + msg);
            // Returns 0, whereas Android's Log methods return the number of bytes written.
            return 0;
        }

        public static int Debug(string tag, string msg) => Write("D", tag, msg);
        public static int Info(string tag, string msg) => Write("I", tag, msg);
        public static int Warn(string tag, string msg) => Write("W", tag, msg);
        public static int Error(string tag, string msg) => Write("E", tag, msg);
        public static int Error(string tag, string msg, Java.Lang.Throwable tr) => Write("E", tag, msg + " " + tr);
        public static int Debug(string tag, string format, params object[] args) => Write("D", tag, string.Format(format, args));
        public static int Info(string tag, string format, params object[] args) => Write("I", tag, string.Format(format, args));
        public static int Warn(string tag, string format, params object[] args) => Write("W", tag, string.Format(format, args));
        public static int Error(string tag, string format, params object[] args) => Write("E", tag, string.Format(format, args));
    }

    [Flags]
    public enum Base64Flags { Default = 0, NoPadding = 1, NoWrap = 2, Crlf = 4, UrlSafe = 8 }

    [Register("android/util/Base64", DoNotGenerateAcw = true)]
    public static class Base64
    {
        public static string EncodeToString(byte[] input, Base64Flags flags)
        {
            var text = Convert.ToBase64String(input);
            if (flags.HasFlag(Base64Flags.UrlSafe))
                text = text.Replace('+', '-').Replace('/', '_');
            if (flags.HasFlag(Base64Flags.NoPadding))
                text = text.TrimEnd('=');
            // The Crlf flag is ignored: lines always end in \n, while Android ends them with \r\n
            // when Crlf is set.
            if (!flags.HasFlag(Base64Flags.NoWrap))
                text = string.Join("\n", Enumerable.Range(0, (text.Length + 75) / 76).Select(i => text.Substring(i * 76, Math.Min(76, text.Length - i * 76)))) + "\n";
            return text;
        }

        public static byte[] Encode(byte[] input, Base64Flags flags) => System.Text.Encoding.ASCII.GetBytes(EncodeToString(input, flags));

        public static byte[] Decode(string str, Base64Flags flags)
        {
            // Decoding ignores flags and always accepts both the standard and URL-safe alphabets.
            // Bad input throws FormatException from Convert rather than Android's
            // IllegalArgumentException.
            var text = new string(str.Where(c => !char.IsWhiteSpace(c)).ToArray()).Replace('-', '+').Replace('_', '/');
            text = text.PadRight(text.Length + (4 - text.Length % 4) % 4, '=');
            return Convert.FromBase64String(text);
        }

        public static byte[] Decode(byte[] input, Base64Flags flags) => Decode(System.Text.Encoding.ASCII.GetString(input), flags);
    }

    [Register("android/util/SparseArray", DoNotGenerateAcw = true)]
    public class SparseArray : Java.Lang.Object
    {
        readonly SortedDictionary<int, Java.Lang.Object> _values = new SortedDictionary<int, Java.Lang.Object>();
        public int Size() => _values.Count;
        public Java.Lang.Object Get(int key) => _values.TryGetValue(key, out var v) ? v : null;
        public void Put(int key, Java.Lang.Object value) => _values[key] = value;
        public void Remove(int key) => _values.Remove(key);
    }
}
