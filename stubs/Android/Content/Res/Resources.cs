// Stand-in for the Android platform (Android.Content.Res): Resources read from the app's Resources/values XML by name.
using System.Globalization;
using System.Text.RegularExpressions;
using System.Xml.Linq;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Runtime;
using Android.Util;

namespace Android.Content.Res
{
    [Register("android/content/res/Resources", DoNotGenerateAcw = true)]
    public class Resources : Java.Lang.Object
    {
        static readonly Dictionary<ResourceTable, Resources> _all = new Dictionary<ResourceTable, Resources>();

        internal Resources(ResourceTable table) { Table = table; }

        internal ResourceTable Table { get; }

        internal static Resources For(ResourceTable table)
        {
            lock (_all)
            {
                if (!_all.TryGetValue(table, out var resources))
                    _all[table] = resources = new Resources(table);
                return resources;
            }
        }

        /// <summary>The resources of the application (Resources.System on a device holds only the platform's).</summary>
        public static Resources System => For(ResourceTable.Application);

        public DisplayMetrics DisplayMetrics { get; } = new DisplayMetrics();
        public Configuration Configuration { get; } = new Configuration();

        public Theme NewTheme() => new Theme(this);

        internal string Raw(string kind, int id) => Table.NameOf(id, kind) is var name && name.StartsWith("android:")
            ? Platform(kind + "/" + name.Substring("android:".Length)) : Resolve(kind, Table.Value(kind, name).Value.Trim());

        /// <summary>Follows "@kind/name" references to the final text of a value.</summary>
        internal string Resolve(string kind, string value)
        {
            for (var depth = 0; depth < 10 && value != null && value.StartsWith("@"); depth++)
            {
                var reference = value.Substring(1);
                if (reference.StartsWith("android:"))
                    return Platform(reference.Substring("android:".Length));
                var slash = reference.IndexOf('/');
                var refKind = reference.Substring(0, slash);
                value = Table.Value(refKind, reference.Substring(slash + 1).Replace('.', '_')).Value.Trim();
            }
            return value;
        }

        static string Platform(string reference) => reference switch
        {
            "color/white" => "#FFFFFFFF",
            "color/black" => "#FF000000",
            "color/transparent" => "#00000000",
            "dimen/status_bar_height" => "24dp",
            "dimen/navigation_bar_height" => "48dp",
            _ => null
        };

        internal static string UnescapeString(string text)
        {
            text = text.Trim();
            if (text.Length >= 2 && text[0] == '"' && text[^1] == '"')
                text = text.Substring(1, text.Length - 2);
            return text.Replace("\\n", "\n").Replace("\\'", "'").Replace("\\\"", "\"").Replace("\\@", "@").Replace("\\?", "?");
        }

        public string GetString(int id) => UnescapeString(Raw("string", id));
        public string GetString(int id, params Java.Lang.Object[] formatArgs) => JavaFormat(GetString(id), formatArgs?.Select(a => (object)a).ToArray());
        public Java.Lang.ICharSequence GetTextFormatted(int id) => new Java.Lang.String(GetString(id));
        public string GetText(int id) => GetString(id);

        public string[] GetStringArray(int id)
            => Table.Value("array", Table.NameOf(id, "array")).Elements("item").Select(e => UnescapeString(Resolve("string", e.Value.Trim()))).ToArray();

        public int[] GetIntArray(int id)
            => Table.Value("array", Table.NameOf(id, "array")).Elements("item").Select(e => int.Parse(Resolve("integer", e.Value.Trim()), CultureInfo.InvariantCulture)).ToArray();

        public Color GetColor(int id) => GetColor(id, null);

        public Color GetColor(int id, Theme theme)
        {
            var name = Table.NameOf(id, "color");
            if (Table.HasValue("color", name))
                return Color.ParseColor(Resolve("color", Table.Value("color", name).Value.Trim()));
            // a color/<name>.xml state list: its default (last) item
            var list = GetColorStateList(id, theme);
            return new Color(list.DefaultColor);
        }

        public ColorStateList GetColorStateList(int id, Theme theme)
        {
            var name = Table.NameOf(id, "color");
            if (Table.HasValue("color", name))
                return ColorStateList.ValueOf(GetColor(id, theme));
            using var stream = Table.Open("color", name) ?? throw new NotFoundException("Resource ID #0x" + id.ToString("x"));
            var items = XDocument.Load(stream).Root.Elements("item").ToList();
            var color = items.Select(i => (string)i.Attribute(XName.Get("color", Android.Views.LayoutXml.AndroidNs))).LastOrDefault(c => c != null);
            return ColorStateList.ValueOf(color == null ? Color.Black : Color.ParseColor(Resolve("color", color)));
        }

        public ColorStateList GetColorStateList(int id) => GetColorStateList(id, null);

        public float GetDimension(int id) => ToPixels(Raw("dimen", id));
        public int GetDimensionPixelSize(int id) => (int)global::System.Math.Round(GetDimension(id), MidpointRounding.AwayFromZero);
        public int GetDimensionPixelOffset(int id) => (int)GetDimension(id);
        public int GetInteger(int id) => int.Parse(Raw("integer", id), CultureInfo.InvariantCulture);
        public bool GetBoolean(int id) => bool.Parse(Raw("bool", id));

        internal float ToPixels(string dimension)
        {
            var match = Regex.Match(dimension ?? "", @"^(-?[0-9.]+)\s*(dp|dip|sp|px|pt|in|mm)?$");
            if (!match.Success)
                throw new NotFoundException("Not a dimension: " + dimension);
            var value = float.Parse(match.Groups[1].Value, CultureInfo.InvariantCulture);
            return match.Groups[2].Value switch
            {
                "dp" or "dip" => value * DisplayMetrics.Density,
                "sp" => value * DisplayMetrics.ScaledDensity,
                "pt" => value * DisplayMetrics.Xdpi / 72f,
                "in" => value * DisplayMetrics.Xdpi,
                "mm" => value * DisplayMetrics.Xdpi / 25.4f,
                _ => value
            };
        }

        public Typeface GetFont(int id) => Typeface.Create(Table.NameOf(id, "font"), TypefaceStyle.Normal);

        public Drawable GetDrawable(int id) => GetDrawable(id, null);

        public Drawable GetDrawable(int id, Theme theme)
        {
            foreach (var kind in new[] { "drawable", "mipmap" })
            {
                try { return new ResourceDrawable(id, Table.NameOf(id, kind)); }
                catch (NotFoundException) { }
            }
            return new ColorDrawable(GetColor(id, theme));
        }

        public int GetIdentifier(string name, string defType, string defPackage)
        {
            var slash = name.IndexOf('/');
            if (slash >= 0)
            {
                defType = name.Substring(0, slash).TrimStart('@');
                name = name.Substring(slash + 1);
            }
            // The platform's own resources ("android" package) are the few values Platform knows.
            if (defPackage == "android")
                return Platform(defType + "/" + name) == null ? 0 : Table.IdOf(defType, "android:" + name, true);
            return Table.IdOf(defType, name, false);
        }

        public string GetResourceEntryName(int id) => Table.NameOf(id, null);

        /// <summary>Java's String.format for the conversions Android strings use (%s %d %f %x %%, with n$ positions).</summary>
        internal static string JavaFormat(string format, object[] args)
        {
            if (args == null || args.Length == 0)
                return format;
            var next = 0;
            return Regex.Replace(format, @"%(?:(\d+)\$)?([-#+ 0,(]*)(\d+)?(?:\.(\d+))?([sSdfxXc%n])", m =>
            {
                var conversion = m.Groups[5].Value;
                if (conversion == "%")
                    return "%";
                if (conversion == "n")
                    return "\n";
                var index = m.Groups[1].Success ? int.Parse(m.Groups[1].Value) - 1 : next++;
                var arg = index < args.Length ? Unwrap(args[index]) : null;
                var precision = m.Groups[4].Success ? int.Parse(m.Groups[4].Value) : (int?)null;
                var text = conversion switch
                {
                    "d" => Convert.ToInt64(arg, CultureInfo.InvariantCulture).ToString(m.Groups[2].Value.Contains(',') ? "N0" : "D", CultureInfo.InvariantCulture),
                    "f" => Convert.ToDouble(arg, CultureInfo.InvariantCulture).ToString("F" + (precision ?? 6), CultureInfo.InvariantCulture),
                    "x" => Convert.ToInt64(arg, CultureInfo.InvariantCulture).ToString("x"),
                    "X" => Convert.ToInt64(arg, CultureInfo.InvariantCulture).ToString("X"),
                    "S" => (arg?.ToString() ?? "null").ToUpperInvariant(),
                    _ => arg?.ToString() ?? "null"
                };
                if (m.Groups[3].Success)
                {
                    var width = int.Parse(m.Groups[3].Value);
                    text = m.Groups[2].Value.Contains('-') ? text.PadRight(width) : text.PadLeft(width, m.Groups[2].Value.Contains('0') ? '0' : ' ');
                }
                return text;
            });
        }

        static object Unwrap(object arg) => arg switch
        {
            Java.Lang.Integer i => i.IntValue(),
            Java.Lang.Long l => l.LongValue(),
            Java.Lang.Double d => d.DoubleValue(),
            Java.Lang.Float f => f.DoubleValue(),
            Java.Lang.String s => s.ToString(),
            Android.OS.JavaObjectWrapper w => w.Value,
            _ => arg
        };

        [Register("android/content/res/Resources$NotFoundException", DoNotGenerateAcw = true)]
        public class NotFoundException : Java.Lang.RuntimeException
        {
            public NotFoundException() { }
            public NotFoundException(string name) : base(name) { }
        }

        [Register("android/content/res/Resources$Theme", DoNotGenerateAcw = true)]
        public sealed class Theme : Java.Lang.Object
        {
            readonly Resources _resources;

            internal Theme(Resources resources) { _resources = resources; }

            public Resources Resources => _resources;
            public TypedArray ObtainStyledAttributes(int[] attrs) => new TypedArray(_resources, null, attrs);
            public TypedArray ObtainStyledAttributes(IAttributeSet set, int[] attrs, int defStyleAttr, int defStyleRes) => new TypedArray(_resources, set, attrs);

            /// <summary>Theme attributes are not modelled: nothing resolves.</summary>
        }
    }

    [Register("android/content/res/Configuration", DoNotGenerateAcw = true)]
    public sealed class Configuration : Java.Lang.Object
    {
        public Java.Util.Locale Locale { get; set; } = Java.Util.Locale.Default;
        public float FontScale { get; set; } = 1f;
        public Orientation Orientation { get; set; } = Orientation.Portrait;
        public UiMode UiMode { get; set; } = UiMode.NightNo | UiMode.TypeNormal;
        public int DensityDpi { get; set; } = 480;
    }

    public enum Orientation
    {
        Portrait = 1,
        Landscape = 2
    }

    [Flags]
    public enum UiMode
    {
        TypeNormal = 1,
        NightNo = 16,
    }

    [Register("android/content/res/ColorStateList", DoNotGenerateAcw = true)]
    public class ColorStateList : Java.Lang.Object
    {
        public ColorStateList(int[][] states, int[] colors)
        {
            States = states;
            Colors = colors;
        }

        internal int[][] States { get; }
        internal int[] Colors { get; }
        public int DefaultColor => Colors.Length == 0 ? 0 : Colors[^1];
        public static ColorStateList ValueOf(Color color) => new ColorStateList(new[] { System.Array.Empty<int>() }, new[] { color.ToArgb() });
    }

    /// <summary>Attribute values of a layout element for the attributes a view asks for, by attribute name.</summary>
    [Register("android/content/res/TypedArray", DoNotGenerateAcw = true)]
    public class TypedArray : Java.Lang.Object
    {
        readonly Resources _resources;
        readonly string[] _values;

        internal TypedArray(Resources resources, IAttributeSet set, int[] attrs)
        {
            _resources = resources;
            var names = resources.Table.StyleableNames(attrs ?? System.Array.Empty<int>());
            _values = names.Select(n => n == null || set == null ? null : set.GetAttributeValue(null, n)).ToArray();
        }

        public int Length() => _values.Length;
        public bool HasValue(int index) => Value(index) != null;

        string Value(int index) => index >= 0 && index < _values.Length ? _values[index] : null;

        string Resolved(int index, string kind)
        {
            var value = Value(index);
            return value == null ? null : _resources.Resolve(kind, value);
        }

        public string GetString(int index)
        {
            var value = Resolved(index, "string");
            return value == null ? null : Resources.UnescapeString(value);
        }

        public Java.Lang.ICharSequence GetText(int index) => GetString(index) is string s ? new Java.Lang.String(s) : null;
        public bool GetBoolean(int index, bool defValue) => Resolved(index, "bool") is string v && bool.TryParse(v, out var b) ? b : defValue;
        public int GetInt(int index, int defValue) => Resolved(index, "integer") is string v && int.TryParse(v, out var i) ? i : defValue;
        public int GetInteger(int index, int defValue) => GetInt(index, defValue);
        public float GetFloat(int index, float defValue) => Resolved(index, "dimen") is string v && float.TryParse(v, NumberStyles.Float, CultureInfo.InvariantCulture, out var f) ? f : defValue;
        public Color GetColor(int index, Color defValue) => Resolved(index, "color") is string v ? Color.ParseColor(v) : defValue;
        public int GetColor(int index, int defValue) => Resolved(index, "color") is string v ? Color.ParseColor(v).ToArgb() : defValue;
        public float GetDimension(int index, float defValue) => Resolved(index, "dimen") is string v ? _resources.ToPixels(v) : defValue;
        public int GetDimensionPixelSize(int index, int defValue) => Resolved(index, "dimen") is string v ? (int)global::System.Math.Round(_resources.ToPixels(v)) : defValue;
        public int GetDimensionPixelOffset(int index, int defValue) => Resolved(index, "dimen") is string v ? (int)_resources.ToPixels(v) : defValue;

        public int GetResourceId(int index, int defValue)
        {
            var value = Value(index);
            if (value == null || !value.StartsWith("@") || value.StartsWith("@android:"))
                return defValue;
            var slash = value.IndexOf('/');
            var id = _resources.Table.IdOf(value.Substring(1, slash - 1).TrimStart('+'), value.Substring(slash + 1).Replace('.', '_'), false);
            return id == 0 ? defValue : id;
        }

        public Drawable GetDrawable(int index)
        {
            var id = GetResourceId(index, 0);
            return id == 0 ? null : _resources.GetDrawable(id);
        }

        public ColorStateList GetColorStateList(int index) => Resolved(index, "color") is string v ? ColorStateList.ValueOf(Color.ParseColor(v)) : null;

        public void Recycle() { }
    }

}
