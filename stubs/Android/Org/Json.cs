// Stand-in for the Android platform (Org.Json): JSON objects and arrays as org.json keeps them.
using System.Globalization;
using System.Text;
using System.Text.Json;
using Android.Runtime;

namespace Org.Json
{
    [Register("org/json/JSONException", DoNotGenerateAcw = true)]
    public class JSONException : Java.Lang.Exception
    {
        public JSONException(string message) : base(message) { }
    }

    /// <summary>Name/value pairs in insertion order; values are strings, numbers, booleans, JSONObject, JSONArray or null.</summary>
    [Register("org/json/JSONObject", DoNotGenerateAcw = true)]
    public class JSONObject : Java.Lang.Object
    {
        readonly List<KeyValuePair<string, object>> _values = new List<KeyValuePair<string, object>>();

        public JSONObject() { }

        public JSONObject(string json)
        {
            using var doc = JsonDocument.Parse(json);
            if (doc.RootElement.ValueKind != JsonValueKind.Object)
                throw new JSONException("Value " + json + " cannot be converted to JSONObject");
            foreach (var p in doc.RootElement.EnumerateObject())
                Set(p.Name, FromElement(p.Value));
        }

        public JSONObject(IDictionary<string, object> map)
        {
            foreach (var p in map)
                Set(p.Key, p.Value);
        }

        /// <summary>
        /// JSON null is stored as C# null, so Has gives true but Opt gives null and Get throws.
        /// org.json stores its non-null JSONObject.NULL sentinel there, and Get returns it.
        /// </summary>
        internal static object FromElement(JsonElement e) => e.ValueKind switch
        {
            JsonValueKind.Object => new JSONObject(e.GetRawText()),
            JsonValueKind.Array => new JSONArray(e.GetRawText()),
            JsonValueKind.String => e.GetString(),
            JsonValueKind.True => true,
            JsonValueKind.False => false,
            JsonValueKind.Number when e.TryGetInt32(out var i) => i,
            JsonValueKind.Number when e.TryGetInt64(out var l) => l,
            JsonValueKind.Number => e.GetDouble(),
            _ => null
        };

        void Set(string name, object value)
        {
            if (name == null)
                throw new JSONException("Names must be non-null");
            var index = _values.FindIndex(p => p.Key == name);
            if (index >= 0)
                _values[index] = new KeyValuePair<string, object>(name, value);
            else
                _values.Add(new KeyValuePair<string, object>(name, value));
        }

        public int Length() => _values.Count;
        public bool Has(string name) => _values.Any(p => p.Key == name);
        public Java.Lang.Object Remove(string name) { var v = Opt(name); _values.RemoveAll(p => p.Key == name); return v; }
        public IEnumerable<string> Keys() => _values.Select(p => p.Key).ToList();
        public JSONArray Names() => _values.Count == 0 ? null : new JSONArray(_values.Select(p => (object)p.Key));

        public JSONObject Put(string name, string value) { Set(name, value); return this; }
        public JSONObject Put(string name, bool value) { Set(name, value); return this; }
        public JSONObject Put(string name, int value) { Set(name, value); return this; }
        public JSONObject Put(string name, long value) { Set(name, value); return this; }
        public JSONObject Put(string name, double value) { Set(name, value); return this; }
        /// <summary>
        /// A null value keeps the name, mapped to null, whereas org.json's put removes the mapping
        /// when given null.
        /// </summary>
        public JSONObject Put(string name, Java.Lang.Object value) { Set(name, Unwrap(value)); return this; }

        internal static object Unwrap(Java.Lang.Object value) => value switch
        {
            null => null,
            Java.Lang.String s => s.ToString(),
            Java.Lang.Integer i => i.IntValue(),
            Java.Lang.Long l => l.LongValue(),
            Java.Lang.Double d => d.DoubleValue(),
            Java.Lang.Float f => (double)f.FloatValue(),
            Java.Lang.Boolean b => b.BooleanValue(),
            _ => value
        };

        object Raw(string name) => _values.FirstOrDefault(p => p.Key == name).Value;

        public Java.Lang.Object Opt(string name) => Wrap(Raw(name));

        internal static Java.Lang.Object Wrap(object v) => v switch
        {
            null => null,
            Java.Lang.Object o => o,
            string s => new Java.Lang.String(s),
            int i => new Java.Lang.Integer(i),
            long l => new Java.Lang.Long(l),
            double d => new Java.Lang.Double(d),
            bool b => new Java.Lang.Boolean(b),
            _ => new Java.Lang.String(v.ToString())
        };

        public Java.Lang.Object Get(string name) => Opt(name) ?? throw new JSONException("No value for " + name);
        public string GetString(string name) => Raw(name) switch { null => throw new JSONException("No value for " + name), var v => Format(v, false) };
        public string OptString(string name) => OptString(name, "");
        public string OptString(string name, string fallback) => Raw(name) is object v ? Format(v, false) : fallback;
        /// <summary>
        /// Convert.ToInt32 rounds a double to the nearest integer, ties to even, so 2.7 gives 3
        /// here but 2 in org.json, which truncates. Values beyond int range throw OverflowException
        /// here instead of being clamped as Java's cast does.
        /// </summary>
        public int GetInt(string name) => Convert.ToInt32(Number(name), CultureInfo.InvariantCulture);
        public long GetLong(string name) => Convert.ToInt64(Number(name), CultureInfo.InvariantCulture);
        public double GetDouble(string name) => Number(name);
        public bool GetBoolean(string name) => Raw(name) is bool b ? b : Raw(name) is string s && bool.TryParse(s, out var p) ? p : throw new JSONException("Value at " + name + " is not a boolean");
        public JSONObject GetJSONObject(string name) => Raw(name) as JSONObject ?? throw new JSONException("Value at " + name + " is not a JSONObject");
        public JSONObject OptJSONObject(string name) => Raw(name) as JSONObject;
        public JSONArray GetJSONArray(string name) => Raw(name) as JSONArray ?? throw new JSONException("Value at " + name + " is not a JSONArray");

        double Number(string name)
        {
            var v = Raw(name) ?? throw new JSONException("No value for " + name);
            return TryNumber(v, out var d) ? d : throw new JSONException("Value at " + name + " is not a number");
        }

        internal static bool TryNumber(object v, out double d)
        {
            switch (v)
            {
                case int i: d = i; return true;
                case long l: d = l; return true;
                case double x: d = x; return true;
                case string s: return double.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out d);
                default: d = 0; return false;
            }
        }

        internal static string Format(object v, bool quoted) => v switch
        {
            null => "null",
            string s => quoted ? Quote(s) : s,
            bool b => b ? "true" : "false",
            double d => d.ToString("R", CultureInfo.InvariantCulture),
            IFormattable f => f.ToString(null, CultureInfo.InvariantCulture),
            _ => quoted && !(v is JSONObject || v is JSONArray) ? Quote(v.ToString()) : v.ToString()
        };

        public static string Quote(string data) => JsonSerializer.Serialize(data ?? "");

        public override string ToString() => "{" + string.Join(",", _values.Select(p => Quote(p.Key) + ":" + Format(p.Value, true))) + "}";
    }

    [Register("org/json/JSONArray", DoNotGenerateAcw = true)]
    public class JSONArray : Java.Lang.Object
    {
        readonly List<object> _values = new List<object>();

        public JSONArray() { }

        public JSONArray(string json)
        {
            using var doc = JsonDocument.Parse(json);
            if (doc.RootElement.ValueKind != JsonValueKind.Array)
                throw new JSONException("Value " + json + " cannot be converted to JSONArray");
            foreach (var e in doc.RootElement.EnumerateArray())
                _values.Add(JSONObject.FromElement(e));
        }

        internal JSONArray(IEnumerable<object> values) { _values.AddRange(values); }

        public int Length() => _values.Count;
        public JSONArray Put(string value) { _values.Add(value); return this; }
        public JSONArray Put(int value) { _values.Add(value); return this; }
        public JSONArray Put(long value) { _values.Add(value); return this; }
        public JSONArray Put(double value) { _values.Add(value); return this; }
        public JSONArray Put(bool value) { _values.Add(value); return this; }
        public JSONArray Put(Java.Lang.Object value) { _values.Add(JSONObject.Unwrap(value)); return this; }
        public Java.Lang.Object Get(int index) => index >= 0 && index < _values.Count ? JSONObject.Wrap(_values[index]) : throw new JSONException("Index " + index + " out of range [0.." + _values.Count + ")");
        public Java.Lang.Object Opt(int index) => index >= 0 && index < _values.Count ? JSONObject.Wrap(_values[index]) : null;
        public string GetString(int index) { Get(index); return JSONObject.Format(_values[index], false); }
        public string OptString(int index) => index >= 0 && index < _values.Count && _values[index] != null ? JSONObject.Format(_values[index], false) : "";
        /// <summary>
        /// An index outside the array throws ArgumentOutOfRangeException from the list, not the
        /// JSONException that org.json's getInt throws.
        /// </summary>
        public int GetInt(int index) => JSONObject.TryNumber(_values[index], out var d) ? (int)d : throw new JSONException("Value at " + index + " is not a number");
        public JSONObject GetJSONObject(int index) => Get(index) as JSONObject ?? throw new JSONException("Value at " + index + " is not a JSONObject");
        public JSONObject OptJSONObject(int index) => Opt(index) as JSONObject;
        public JSONArray GetJSONArray(int index) => Get(index) as JSONArray ?? throw new JSONException("Value at " + index + " is not a JSONArray");
        public Java.Lang.Object Remove(int index) { var v = Opt(index); if (index >= 0 && index < _values.Count) _values.RemoveAt(index); return v; }

        public override string ToString() => "[" + string.Join(",", _values.Select(v => JSONObject.Format(v, true))) + "]";
    }
}

namespace Android.Locations
{
    [Register("android/location/Location", DoNotGenerateAcw = true)]
    public class Location : Java.Lang.Object
    {
        public Location(string provider) { Provider = provider; }
        public string Provider { get; }
        public long Time { get; set; }
    }
}
