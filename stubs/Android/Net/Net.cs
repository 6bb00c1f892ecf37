// Stand-in for the Android platform (Android.Net): URIs and the stand-in device's network (always connected).
using Android.Runtime;

namespace Android.Net
{
    /// <summary>A URI string with its parts, parsed as android.net.Uri does.</summary>
    [Register("android/net/Uri", DoNotGenerateAcw = true)]
    public class Uri : Java.Lang.Object, Android.OS.IParcelable
    {
        readonly string _text;

        protected Uri(string text) { _text = text; }

        /// <summary>
        /// A null string gives an empty URI here, while Android's Uri.parse throws on null.
        /// </summary>
        public static Uri Parse(string uriString) => new Uri(uriString ?? "");
        public static Uri FromFile(Java.IO.File file) => new Uri("file://" + file.AbsolutePath);
        public static Uri Empty { get; } = new Uri("");
        public static string Encode(string s) => System.Uri.EscapeDataString(s ?? "");
        public static string Decode(string s) => System.Uri.UnescapeDataString(s ?? "");

        System.Uri Parsed => System.Uri.TryCreate(_text, UriKind.Absolute, out var u) ? u : null;

        public string Scheme { get { var i = _text.IndexOf(':'); return i > 0 && !_text.Substring(0, i).Contains('/') ? _text.Substring(0, i) : null; } }
        public string Host => Parsed?.Host is string h && h.Length > 0 ? h : null;
        public int Port => Parsed?.IsDefaultPort == false ? Parsed.Port : -1;
        public string Path => Parsed != null ? System.Uri.UnescapeDataString(Parsed.AbsolutePath) : _text.Split('?', '#')[0];
        public string Query => Parsed?.Query is string q && q.Length > 1 ? System.Uri.UnescapeDataString(q.Substring(1)) : null;
        public string EncodedQuery => Parsed?.Query is string q && q.Length > 1 ? q.Substring(1) : null;
        public string Fragment => Parsed?.Fragment is string f && f.Length > 1 ? f.Substring(1) : null;
        public string Authority => Parsed?.Authority;
        public IList<string> PathSegments => Path.Split('/', StringSplitOptions.RemoveEmptyEntries).ToList();
        public string LastPathSegment => PathSegments.LastOrDefault();

        IEnumerable<(string Key, string Value)> Parameters()
        {
            var query = EncodedQuery;
            if (query == null)
                yield break;
            foreach (var pair in query.Split('&', StringSplitOptions.RemoveEmptyEntries))
            {
                var eq = pair.IndexOf('=');
                var key = System.Uri.UnescapeDataString(eq < 0 ? pair : pair.Substring(0, eq));
                var value = eq < 0 ? "" : System.Uri.UnescapeDataString(pair.Substring(eq + 1).Replace('+', ' '));
                yield return (key, value);
            }
        }

        public string GetQueryParameter(string key) => Parameters().Where(p => p.Key == key).Select(p => p.Value).FirstOrDefault();

        public override bool Equals(Java.Lang.Object obj) => obj is Uri u && u._text == _text;
        public override int GetHashCode() => _text.GetHashCode();
        public override string ToString() => _text;

    }

    [Register("android/net/ConnectivityManager", DoNotGenerateAcw = true)]
    public class ConnectivityManager : Java.Lang.Object
    {
        /// <summary>
        /// Never null, and every network reports Wi-Fi at fixed bandwidths, so code for offline or
        /// mobile links never runs against this stub.
        /// </summary>
        public Network ActiveNetwork { get; } = new Network();
        public NetworkCapabilities GetNetworkCapabilities(Network network) => network == null ? null : new NetworkCapabilities();

        [Register("android/net/ConnectivityManager$NetworkCallback", DoNotGenerateAcw = true)]
        public class NetworkCallback : Java.Lang.Object
        {
        }
    }

    [Register("android/net/NetworkRequest", DoNotGenerateAcw = true)]
    public class NetworkRequest : Java.Lang.Object { }

    [Register("android/net/Network", DoNotGenerateAcw = true)]
    public class Network : Java.Lang.Object { }

    /// <summary>The stand-in device is on Wi-Fi, connected.</summary>
    [Register("android/net/NetworkInfo", DoNotGenerateAcw = true)]
    public class NetworkInfo : Java.Lang.Object
    {
        public bool IsAvailable => true;
        public ConnectivityType Type => ConnectivityType.Wifi;
        public string TypeName => "WIFI";
    }

    public enum ConnectivityType { Mobile = 0, Wifi = 1, Ethernet = 9 }

    public enum TransportType { Cellular = 0, Wifi = 1, Bluetooth = 2, Ethernet = 3, Vpn = 4 }


    [Register("android/net/NetworkCapabilities", DoNotGenerateAcw = true)]
    public class NetworkCapabilities : Java.Lang.Object
    {
        public bool HasTransport(TransportType transportType) => transportType == TransportType.Wifi;
        public int LinkDownstreamBandwidthKbps => 100000;
        public int LinkUpstreamBandwidthKbps => 50000;
    }
}

namespace Android.Net.Wifi
{
    [Register("android/net/wifi/WifiManager", DoNotGenerateAcw = true)]
    public class WifiManager : Java.Lang.Object
    {
        public WifiInfo ConnectionInfo { get; } = new WifiInfo();
        public static int CalculateSignalLevel(int rssi, int numLevels) => rssi <= -100 ? 0 : rssi >= -55 ? numLevels - 1 : (int)((rssi + 100) * (numLevels - 1) / 45f);
    }

    [Register("android/net/wifi/WifiInfo", DoNotGenerateAcw = true)]
    public class WifiInfo : Java.Lang.Object
    {
        /// <summary>
        /// Fixed at -50 dBm, which CalculateSignalLevel maps to the top level, for example 4 with 5
        /// levels.
        /// </summary>
        public int Rssi => -50;
    }
}
