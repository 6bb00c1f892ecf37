// Stand-in for the Android platform (Android.OS): Bundle as a dictionary, Build values of the stand-in device.
using Android.Runtime;

namespace Android.OS
{
    [Register("android/os/Bundle", DoNotGenerateAcw = true)]
    public sealed class Bundle : Java.Lang.Object, IParcelable
    {
        readonly Dictionary<string, object> _values = new Dictionary<string, object>();

        public Bundle() { }
        public Bundle(Bundle b) { if (b != null) PutAll(b); }

        internal IReadOnlyDictionary<string, object> Values => _values;

        public int Size() => _values.Count;
        public bool IsEmpty => _values.Count == 0;
        public ICollection<string> KeySet() => _values.Keys.ToList();
        public bool ContainsKey(string key) => key != null && _values.ContainsKey(key);
        public void Remove(string key) => _values.Remove(key);
        public void Clear() => _values.Clear();

        public void PutAll(Bundle bundle)
        {
            foreach (var pair in bundle._values)
                _values[pair.Key] = pair.Value;
        }

        /// <summary>
        /// A null key throws ArgumentNullException here, as it does in Remove and every Put;
        /// Android bundles accept null keys.
        /// </summary>
        public Java.Lang.Object Get(string key) => _values.TryGetValue(key, out var v) ? ToJava(v) : null;

        internal void Set(string key, object value) => _values[key] = value;
        internal T Read<T>(string key, T defaultValue) => key != null && _values.TryGetValue(key, out var v) && v is T t ? t : defaultValue;

        public void PutString(string key, string value) => Set(key, value);
        public string GetString(string key) => Read<string>(key, null);
        public string GetString(string key, string defaultValue) => Read(key, defaultValue);
        public void PutInt(string key, int value) => Set(key, value);
        public int GetInt(string key) => Read(key, 0);
        public int GetInt(string key, int defaultValue) => Read(key, defaultValue);
        public long GetLong(string key) => Read(key, 0L);
        public long GetLong(string key, long defaultValue) => Read(key, defaultValue);
        public double GetDouble(string key) => Read(key, 0d);
        public double GetDouble(string key, double defaultValue) => Read(key, defaultValue);
        public float GetFloat(string key) => Read(key, 0f);
        public void PutBoolean(string key, bool value) => Set(key, value);
        public bool GetBoolean(string key) => Read(key, false);
        public bool GetBoolean(string key, bool defaultValue) => Read(key, defaultValue);
        public void PutStringArray(string key, string[] value) => Set(key, value);
        public string[] GetStringArray(string key) => Read<string[]>(key, null);
        public int[] GetIntArray(string key) => Read<int[]>(key, null);

        static Java.Lang.Object ToJava(object v) => v switch
        {
            null => null,
            Java.Lang.Object o => o,
            string s => new Java.Lang.String(s),
            int i => new Java.Lang.Integer(i),
            long l => new Java.Lang.Long(l),
            bool b => new Java.Lang.Boolean(b),
            double d => new Java.Lang.Double(d),
            float f => new Java.Lang.Float(f),
            _ => new JavaObjectWrapper(v)
        };

        public override string ToString() => "Bundle[" + string.Join(", ", _values.Select(p => p.Key + "=" + p.Value)) + "]";
    }

    /// <summary>A .NET value carried where Java expects an object.</summary>
    internal sealed class JavaObjectWrapper : Java.Lang.Object
    {
        public JavaObjectWrapper(object value) { Value = value; }
        public object Value { get; }
        public override string ToString() => Value?.ToString();
    }

    [Register("android/os/Parcelable", "", "Android.OS.IParcelableInvoker")]
    public interface IParcelable : IJavaObject
    {
    }

    public enum BuildVersionCodes
    {
        Base = 1,
        JellyBeanMr1 = 17,
        JellyBeanMr2 = 18,
        Kitkat = 19,
        Lollipop = 21,
        M = 23,
        N = 24,
        O = 26,
        P = 28,
        Q = 29,
        R = 30,
        S = 31,
        Tiramisu = 33,
    }

    /// <summary>The stand-in device: a generic phone on Android 13.</summary>
    [Register("android/os/Build", DoNotGenerateAcw = true)]
    public class Build : Java.Lang.Object
    {
        /// <summary>
        /// Fixed device strings; a real device reports its own.
        /// </summary>
        public static string Model => "StandIn Phone";
        public static string Brand => "standin";
        public static string Device => "standin";
        public static string Product => "standin";
        public static string Hardware => "standin";
        public static string Fingerprint => "standin/standin/standin:13/TQ3A/1:user/release-keys";
        public static string Tags => "release-keys";

        public static class VERSION
        {
            /// <summary>
            /// Fixed, so checks against SdkInt always see API 33 and branches for older versions
            /// never run here.
            /// </summary>
            public static BuildVersionCodes SdkInt => BuildVersionCodes.Tiramisu;
            public static string Release => "13";
            public static string Sdk => "33";
        }
    }
}
