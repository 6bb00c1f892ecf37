// Stand-in for the Android platform (Android.Webkit): a WebView that loads pages over HTTP and lets the host fill and submit their forms.
using System.Net;
using System.Net.Http;
using AngleSharp.Html.Dom;
using AngleSharp.Html.Parser;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;

namespace Android.Webkit
{
    /// <summary>
    /// Loads pages with HttpClient (cookies from <see cref="CookieManager"/>), follows redirects itself and tells its
    /// WebViewClient: OnPageStarted per page, ShouldOverrideUrlLoading per redirect and per GET navigation the user starts
    /// (a true answer stops the load there), OnPageCommitVisible and OnPageFinished when a page is in, OnReceivedError /
    /// OnReceivedHttpError on failures. Scripts do not run. The host reads <see cref="Forms"/> and submits them.
    /// </summary>
    [Register("android/webkit/WebView", DoNotGenerateAcw = true)]
    public class WebView : Android.Widget.AbsoluteLayout
    {
        static readonly HttpClient _http = new HttpClient(new HttpClientHandler { AllowAutoRedirect = false, UseCookies = false, AutomaticDecompression = DecompressionMethods.All });

        readonly List<string> _history = new List<string>();
        WebViewClient _client = new WebViewClient();
        int _generation;
        IHtmlDocument _document;

        public WebView(Context context) : this(context, null) { }
        public WebView(Context context, IAttributeSet attrs) : this(context, attrs, 0) { }
        public WebView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
        protected WebView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public WebSettings Settings { get; } = new WebSettings();
        public WebViewClient WebViewClient => _client;
        public WebChromeClient WebChromeClient { get; private set; }
        public string Url { get; private set; }
        public string OriginalUrl { get; private set; }
        public string Title => _document?.Title;
        /// <summary>
        /// This stub gives only two values, 10 while loading and 100 otherwise. Android reports the
        /// load's progress across the whole range.
        /// </summary>
        public int Progress => IsLoading ? 10 : 100;
        public bool VerticalScrollBarEnabled { get; set; } = true;
        public bool HorizontalScrollBarEnabled { get; set; } = true;

        /// <summary>True while a page is being fetched.</summary>
        public bool IsLoading { get; private set; }

        /// <summary>The source of the page shown (null before the first page).</summary>
        public string Html { get; private set; }

        /// <summary>The status code of the last page response (0 when the request failed).</summary>
        public int StatusCode { get; private set; }

        public void SetWebViewClient(WebViewClient client) => _client = client ?? new WebViewClient();
        public void SetFitsSystemWindows(bool fitSystemWindows) { }

        public void LoadUrl(string url) => LoadUrl(url, null);

        public void LoadUrl(string url, IDictionary<string, string> additionalHttpHeaders)
        {
            // A javascript: URL is dropped here, where Android runs it in the page.
            if (url != null && url.StartsWith("javascript:"))
                return;
            Start(new Request(url, "GET", null, additionalHttpHeaders), askClient: false);
        }

        public void LoadData(string data, string mimeType, string encoding) => LoadDataWithBaseURL(null, data, mimeType, encoding, null);

        public void LoadDataWithBaseURL(string baseUrl, string data, string mimeType, string encoding, string historyUrl)
        {
            // Runs synchronously here, so every callback has fired before the call returns, unlike
            // Android. The mimeType, encoding and historyUrl arguments are ignored, so base64 data
            // is not decoded.
            _generation++;
            var url = baseUrl ?? "about:blank";
            Url = url;
            _client.OnPageStarted(this, url, null);
            Show(url, data ?? "");
            _client.OnPageCommitVisible(this, url);
            _client.OnPageFinished(this, url);
        }

        public void StopLoading()
        {
            _generation++;
            if (IsLoading)
                EndLoading();
        }

        public bool CanGoBack() => _history.Count > 1;

        public void GoBack()
        {
            if (!CanGoBack())
                return;
            // Android moves back within its list and keeps forward entries. This stub drops the
            // current and previous URLs and fetches the previous one anew as a GET, which Show
            // adds back. A page reached by POST therefore comes back as a GET.
            _history.RemoveAt(_history.Count - 1);
            var previous = _history[^1];
            _history.RemoveAt(_history.Count - 1);
            LoadUrl(previous);
        }

        public void ClearHistory() => _history.Clear();
        /// <summary>
        /// No cache or form data is kept here, so these three are empty, unlike Android, which
        /// clears them.
        /// </summary>
        public void ClearCache(bool includeDiskFiles) { }
        public void ClearFormData() { }
        public void ClearMatches() { }
        /// <summary>
        /// Only the URL is saved, under "url", and RestoreState loads it afresh. Android saves and
        /// restores the back-forward list, and both calls return an empty list here.
        /// </summary>
        public WebBackForwardList SaveState(Bundle outState) { outState?.PutString("url", Url); return new WebBackForwardList(); }
        public WebBackForwardList RestoreState(Bundle inState) { var url = inState?.GetString("url"); if (url != null) LoadUrl(url); return new WebBackForwardList(); }
        /// <summary>
        /// Empty here, unlike Android, which pauses and resumes the page's work.
        /// </summary>
        public void OnPause() { }
        public void OnResume() { }

        // ----- the host's side: links and forms -----

        /// <summary>The forms of the page shown.</summary>
        public IReadOnlyList<WebForm> Forms => _document == null ? System.Array.Empty<WebForm>() : _document.Forms.OfType<IHtmlFormElement>().Select(f => new WebForm(this, f)).ToList();

        /// <summary>The links of the page shown (text and absolute href).</summary>
        public IReadOnlyList<(string Text, string Href)> Links
            => _document == null ? System.Array.Empty<(string, string)>() : _document.QuerySelectorAll("a[href]").OfType<IHtmlAnchorElement>().Select(a => (a.TextContent.Trim(), Resolve(a.GetAttribute("href")))).ToList();

        /// <summary>Follows a link as a tap does: the client is asked first.</summary>
        public void Navigate(string href) => Start(new Request(Resolve(href), "GET", null, null), askClient: true);

        internal string Resolve(string href)
        {
            if (string.IsNullOrEmpty(href))
                return Url;
            return System.Uri.TryCreate(Url, UriKind.Absolute, out var b) && System.Uri.TryCreate(b, href, out var u) ? u.ToString() : href;
        }

        internal void Submit(string action, string method, IEnumerable<KeyValuePair<string, string>> fields)
        {
            var encoded = string.Join("&", fields.Select(f => WebUtility.UrlEncode(f.Key) + "=" + WebUtility.UrlEncode(f.Value ?? "")));
            if (method == "POST")
                Start(new Request(action, "POST", System.Text.Encoding.UTF8.GetBytes(encoded), null) { Form = true }, askClient: false);
            else
            {
                var target = action.Split('#')[0];
                target = target.Split('?')[0] + "?" + encoded;
                Start(new Request(target, "GET", null, null), askClient: true);
            }
        }

        // ----- loading -----

        sealed class Request
        {
            public Request(string url, string method, byte[] body, IDictionary<string, string> headers)
            {
                Url = url;
                Method = method;
                Body = body;
                Headers = headers;
            }

            public string Url;
            public string Method;
            public byte[] Body;
            public bool Form;
            public IDictionary<string, string> Headers;
        }

        void Start(Request request, bool askClient)
        {
            var generation = ++_generation;
            if (askClient && _client.ShouldOverrideUrlLoading(this, new WebResourceRequest(request.Url, request.Method, false, true)))
                return;
            if (generation != _generation)
                return;
            OriginalUrl = request.Url;
            BeginLoading();
            Load(request, generation, 0);
        }

        void BeginLoading()
        {
            if (IsLoading)
                return;
            IsLoading = true;
            Android.Host.Device.BeginWork();
        }

        void EndLoading()
        {
            if (!IsLoading)
                return;
            IsLoading = false;
            Android.Host.Device.EndWork();
        }

        void Load(Request request, int generation, int redirects)
        {
            Url = request.Url;
            _client.OnPageStarted(this, request.Url, null);
            if (generation != _generation)
                return;
            Android.Host.Device.BeginWork();
            Task.Run(() => Fetch(request)).ContinueWith(t =>
            {
                Post(() =>
                {
                    try
                    {
                        if (generation == _generation)
                            Arrived(request, t, generation, redirects);
                    }
                    finally
                    {
                        Android.Host.Device.EndWork();
                    }
                });
            });
        }

        static async Task<(HttpResponseMessage Response, string Body)> Fetch(Request request)
        {
            var message = new HttpRequestMessage(new HttpMethod(request.Method), request.Url);
            if (request.Body != null)
            {
                message.Content = new ByteArrayContent(request.Body);
                if (request.Form)
                    message.Content.Headers.ContentType = new System.Net.Http.Headers.MediaTypeHeaderValue("application/x-www-form-urlencoded");
            }
            if (request.Headers != null)
                foreach (var h in request.Headers)
                    message.Headers.TryAddWithoutValidation(h.Key, h.Value);
            var cookies = CookieManager.Instance.GetCookie(request.Url);
            if (!string.IsNullOrEmpty(cookies))
                message.Headers.TryAddWithoutValidation("Cookie", cookies);
            message.Headers.TryAddWithoutValidation("User-Agent", WebSettings.DefaultUserAgent);
            var response = await _http.SendAsync(message).ConfigureAwait(false);
            if (response.Headers.TryGetValues("Set-Cookie", out var setCookies))
                foreach (var c in setCookies)
                    CookieManager.Instance.SetCookie(request.Url, c);
            var body = await response.Content.ReadAsStringAsync().ConfigureAwait(false);
            return (response, body);
        }

        void Arrived(Request request, Task<(HttpResponseMessage Response, string Body)> result, int generation, int redirects)
        {
            var webRequest = new WebResourceRequest(request.Url, request.Method, redirects > 0, false);
            if (result.IsFaulted)
            {
                StatusCode = 0;
                EndLoading();
                var error = result.Exception?.GetBaseException();
                // Every failed fetch reports ClientError.Connect here, whatever the cause. Android
                // reports host lookup, timeout and other failures with their own codes.
                _client.OnReceivedError(this, webRequest, new WebResourceError(ClientError.Connect, error?.Message));
                return;
            }
            var (response, body) = result.Result;
            var status = (int)response.StatusCode;
            StatusCode = status;
            if (status >= 300 && status < 400 && response.Headers.Location != null)
            {
                if (redirects >= 20)
                {
                    EndLoading();
                    _client.OnReceivedError(this, webRequest, new WebResourceError(ClientError.RedirectLoop, "Too many redirects"));
                    return;
                }
                var location = response.Headers.Location;
                var target = location.IsAbsoluteUri ? location.OriginalString : new System.Uri(new System.Uri(request.Url), location).ToString();
                if (_client.ShouldOverrideUrlLoading(this, new WebResourceRequest(target, "GET", true, false)))
                {
                    if (generation == _generation)
                        EndLoading();
                    return;
                }
                if (generation != _generation)
                    return;
                var keep = status == 307 || status == 308;
                Load(new Request(target, keep ? request.Method : "GET", keep ? request.Body : null, null) { Form = keep && request.Form }, generation, redirects + 1);
                return;
            }
            EndLoading();
            if (status >= 400)
                _client.OnReceivedHttpError(this, webRequest, new WebResourceResponse(response.Content.Headers.ContentType?.MediaType, "utf-8", status, response.ReasonPhrase, null));
            Show(request.Url, body);
            _client.OnPageCommitVisible(this, request.Url);
            if (generation == _generation)
                _client.OnPageFinished(this, request.Url);
        }

        void Show(string url, string html)
        {
            Url = url;
            Html = html;
            _document = new HtmlParser().ParseDocument(html);
            if (url != "about:blank" && (_history.Count == 0 || _history[^1] != url))
                _history.Add(url);
        }
    }

    /// <summary>A form of the page shown: its fields by name, filled by the host and submitted as a browser does.</summary>
    public sealed class WebForm
    {
        readonly WebView _view;
        readonly IHtmlFormElement _form;

        internal WebForm(WebView view, IHtmlFormElement form)
        {
            _view = view;
            _form = form;
        }

        public string Id => _form.Id;
        public string Name => _form.Name;
        public string Action => _view.Resolve(_form.GetAttribute("action"));
        public string Method => string.Equals(_form.Method, "post", StringComparison.OrdinalIgnoreCase) ? "POST" : "GET";

        IEnumerable<IHtmlInputElement> Inputs => _form.Elements.OfType<IHtmlInputElement>().Where(i => !string.IsNullOrEmpty(i.Name));

        /// <summary>The fields (name, type, value) a person can see or that are sent: inputs, selects and text areas.</summary>
        public IReadOnlyList<(string Name, string Type, string Value)> Fields
            => _form.Elements.Select(e => e switch
                {
                    IHtmlInputElement i when !string.IsNullOrEmpty(i.Name) => (i.Name, i.Type, i.Value),
                    IHtmlSelectElement s when !string.IsNullOrEmpty(s.Name) => (s.Name, "select", s.Value),
                    IHtmlTextAreaElement t when !string.IsNullOrEmpty(t.Name) => (t.Name, "textarea", t.Value),
                    _ => (null, null, null)
                }).Where(f => f.Item1 != null).ToList();

        /// <summary>Sets a field's value (for a checkbox or radio: "true"/"false" checks it, or the radio's value selects it).</summary>
        public WebForm Set(string name, string value)
        {
            var element = _form.Elements.FirstOrDefault(e => e.GetAttribute("name") == name) ?? throw new ArgumentException("The form has no field " + name);
            switch (element)
            {
                case IHtmlInputElement i when i.Type == "checkbox":
                    i.IsChecked = value == "true" || value == i.Value;
                    break;
                case IHtmlInputElement i when i.Type == "radio":
                    foreach (var r in Inputs.Where(r => r.Name == name))
                        r.IsChecked = r.Value == value;
                    break;
                case IHtmlInputElement i:
                    i.Value = value;
                    break;
                case IHtmlSelectElement s:
                    s.Value = value;
                    break;
                case IHtmlTextAreaElement t:
                    t.Value = value;
                    break;
            }
            return this;
        }

        /// <summary>Submits as a browser does: successful controls, plus the named submit button if one is given.</summary>
        public void Submit(string submitName = null)
        {
            var fields = new List<KeyValuePair<string, string>>();
            foreach (var e in _form.Elements)
            {
                switch (e)
                {
                    case IHtmlInputElement i when string.IsNullOrEmpty(i.Name) || i.IsDisabled:
                        break;
                    case IHtmlInputElement i when i.Type == "submit" || i.Type == "button" || i.Type == "image" || i.Type == "reset":
                        if (submitName != null && i.Name == submitName)
                            fields.Add(new KeyValuePair<string, string>(i.Name, i.Value));
                        break;
                    case IHtmlInputElement i when i.Type == "checkbox" || i.Type == "radio":
                        if (i.IsChecked)
                            fields.Add(new KeyValuePair<string, string>(i.Name, string.IsNullOrEmpty(i.GetAttribute("value")) ? "on" : i.Value));
                        break;
                    case IHtmlInputElement i:
                        fields.Add(new KeyValuePair<string, string>(i.Name, i.Value));
                        break;
                    case IHtmlSelectElement s when !string.IsNullOrEmpty(s.Name) && !s.IsDisabled:
                        fields.Add(new KeyValuePair<string, string>(s.Name, s.Value));
                        break;
                    case IHtmlTextAreaElement t when !string.IsNullOrEmpty(t.Name) && !t.IsDisabled:
                        fields.Add(new KeyValuePair<string, string>(t.Name, t.Value));
                        break;
                    case IHtmlButtonElement b when submitName != null && b.Name == submitName:
                        fields.Add(new KeyValuePair<string, string>(b.Name, b.Value));
                        break;
                }
            }
            _view.Submit(Action, Method, fields);
        }
    }

    [Register("android/webkit/WebViewClient", DoNotGenerateAcw = true)]
    public class WebViewClient : Java.Lang.Object
    {
        public WebViewClient() { }
        protected WebViewClient(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public virtual bool ShouldOverrideUrlLoading(WebView view, IWebResourceRequest request) => ShouldOverrideUrlLoading(view, request.Url.ToString());
        public virtual bool ShouldOverrideUrlLoading(WebView view, string url) => false;
        public virtual void OnPageStarted(WebView view, string url, Bitmap favicon) { }
        public virtual void OnPageFinished(WebView view, string url) { }
        public virtual void OnPageCommitVisible(WebView view, string url) { }

        public virtual void OnReceivedError(WebView view, IWebResourceRequest request, WebResourceError error)
        {
            if (request.IsForMainFrame)
                OnReceivedError(view, error.ErrorCode, error.Description, request.Url.ToString());
        }

        public virtual void OnReceivedError(WebView view, [GeneratedEnum] ClientError errorCode, string description, string failingUrl) { }
        public virtual void OnReceivedHttpError(WebView view, IWebResourceRequest request, WebResourceResponse errorResponse) { }
    }

    /// <summary>
    /// Empty here, and the WebView never assigns one, so no chrome callbacks such as title or
    /// progress ever fire.
    /// </summary>
    [Register("android/webkit/WebChromeClient", DoNotGenerateAcw = true)]
    public class WebChromeClient : Java.Lang.Object
    {
    }

    public enum ClientError
    {
        Unknown = -1,
        Connect = -6,
        Io = -7,
        Timeout = -8,
        RedirectLoop = -9,
        File = -13,
    }

    [Register("android/webkit/WebResourceRequest", "", "Android.Webkit.IWebResourceRequestInvoker")]
    public interface IWebResourceRequest : IJavaObject
    {
        Android.Net.Uri Url { get; }
        string Method { get; }
        bool IsRedirect { get; }
        bool HasGesture { get; }
        bool IsForMainFrame { get; }
        IDictionary<string, string> RequestHeaders { get; }
    }

    internal sealed class WebResourceRequest : Java.Lang.Object, IWebResourceRequest
    {
        public WebResourceRequest(string url, string method, bool isRedirect, bool hasGesture)
        {
            Url = Android.Net.Uri.Parse(url);
            Method = method;
            IsRedirect = isRedirect;
            HasGesture = hasGesture;
        }

        public Android.Net.Uri Url { get; }
        public string Method { get; }
        public bool IsRedirect { get; }
        public bool HasGesture { get; }
        /// <summary>
        /// Always true here, because this stub never fetches subresources and so every request it
        /// reports is for the main frame.
        /// </summary>
        public bool IsForMainFrame => true;
        /// <summary>
        /// Always empty here, even for a request sent with extra headers, where Android lists the
        /// request's headers.
        /// </summary>
        public IDictionary<string, string> RequestHeaders { get; } = new Dictionary<string, string>();
    }

    [Register("android/webkit/WebResourceError", DoNotGenerateAcw = true)]
    public class WebResourceError : Java.Lang.Object
    {
        internal WebResourceError(ClientError errorCode, string description)
        {
            ErrorCode = errorCode;
            DescriptionFormatted = new Java.Lang.String(description ?? "");
        }

        public ClientError ErrorCode { get; }
        public Java.Lang.ICharSequence DescriptionFormatted { get; }
        public string Description => DescriptionFormatted?.ToString();
    }

    [Register("android/webkit/WebResourceResponse", DoNotGenerateAcw = true)]
    public class WebResourceResponse : Java.Lang.Object
    {
        public WebResourceResponse(string mimeType, string encoding, Stream data) : this(mimeType, encoding, 200, "OK", null) { Data = data; }

        public WebResourceResponse(string mimeType, string encoding, int statusCode, string reasonPhrase, IDictionary<string, string> responseHeaders)
        {
            MimeType = mimeType;
            Encoding = encoding;
            StatusCode = statusCode;
            ReasonPhrase = reasonPhrase;
            ResponseHeaders = responseHeaders;
        }

        public string MimeType { get; }
        public string Encoding { get; }
        public int StatusCode { get; }
        public string ReasonPhrase { get; }
        public IDictionary<string, string> ResponseHeaders { get; }
        public Stream Data { get; set; }
    }

    public enum CacheModes
    {
        Default = -1,
        Normal = 0,
        NoCache = 2,
    }

    [Register("android/webkit/WebSettings", DoNotGenerateAcw = true)]
    public class WebSettings : Java.Lang.Object
    {
        /// <summary>
        /// Every request sends this fixed string. The WebSettings here has no UserAgentString to
        /// change it, unlike Android.
        /// </summary>
        internal const string DefaultUserAgent = "Mozilla/5.0 (Linux; Android 13; StandIn Phone) AppleWebKit/537.36 (KHTML, like Gecko) Version/4.0 Chrome/120.0 Mobile Safari/537.36";

        /// <summary>
        /// These settings are only stored, and the WebView here reads none of them, so JavaScript,
        /// caching and zoom behave the same whatever they hold.
        /// </summary>
        public bool JavaScriptEnabled { get; set; }
        public bool AllowFileAccess { get; set; } = true;
        public bool AllowFileAccessFromFileURLs { get; set; }
        public bool AllowUniversalAccessFromFileURLs { get; set; }
        public bool AllowContentAccess { get; set; } = true;
        public CacheModes CacheMode { get; set; } = CacheModes.Default;
        public bool JavaScriptCanOpenWindowsAutomatically { get; set; }
        public bool LoadWithOverviewMode { get; set; }
        public bool SaveFormData { get; set; }
        public bool SavePassword { get; set; }
        public bool UseWideViewPort { get; set; }
        public bool BuiltInZoomControls { get; set; }
        public bool DisplayZoomControls { get; set; } = true;
        public bool DatabaseEnabled { get; set; }
        public bool DomStorageEnabled { get; set; }
        /// <summary>
        /// Empty here, so neither setting has any effect.
        /// </summary>
        public void SetGeolocationEnabled(bool flag) { }
        public void SetSupportZoom(bool support) { }
    }

    [Register("android/webkit/WebBackForwardList", DoNotGenerateAcw = true)]
    public class WebBackForwardList : Java.Lang.Object { }

    [Register("android/webkit/ValueCallback", "", "Android.Webkit.IValueCallbackInvoker")]
    public interface IValueCallback : IJavaObject
    {
        void OnReceiveValue(Java.Lang.Object value);
    }

    /// <summary>The cookies of all WebViews (kept in memory), sent with every WebView request and filled from Set-Cookie.</summary>
    [Register("android/webkit/CookieManager", DoNotGenerateAcw = true)]
    public class CookieManager : Java.Lang.Object
    {
        CookieContainer _cookies = new CookieContainer();

        CookieManager() { }

        public static CookieManager Instance { get; } = new CookieManager();

        /// <summary>
        /// Stays true because there is no SetAcceptCookie here as Android has, so cookie acceptance
        /// cannot be turned off.
        /// </summary>
        public bool AcceptCookie { get; private set; } = true;

        public void SetCookie(string url, string value)
        {
            if (!AcceptCookie || !System.Uri.TryCreate(url, UriKind.Absolute, out var uri))
                return;
            lock (this)
            {
                try { _cookies.SetCookies(uri, value.Replace(",", "%2C")); }
                catch (CookieException) { }
            }
        }

        public void SetCookie(string url, string value, IValueCallback callback)
        {
            SetCookie(url, value);
            callback?.OnReceiveValue(Java.Lang.Boolean.True);
        }

        public string GetCookie(string url)
        {
            if (!System.Uri.TryCreate(url, UriKind.Absolute, out var uri))
                return null;
            lock (this)
            {
                var header = _cookies.GetCookieHeader(uri);
                return string.IsNullOrEmpty(header) ? null : header;
            }
        }

        public bool HasCookies() { lock (this) return _cookies.Count > 0; }

        public void RemoveAllCookies(IValueCallback callback)
        {
            var had = HasCookies();
            lock (this)
                _cookies = new CookieContainer();
            callback?.OnReceiveValue(had ? Java.Lang.Boolean.True : Java.Lang.Boolean.False);
        }

        public void RemoveAllCookie() => RemoveAllCookies(null);

        public void RemoveSessionCookie()
        {
            lock (this)
            {
                var kept = new CookieContainer();
                foreach (Cookie c in _cookies.GetAllCookies())
                    if (c.Expires != DateTime.MinValue)
                        kept.Add(c);
                _cookies = kept;
            }
        }

        public void Flush() { }
    }

    [Register("android/webkit/CookieSyncManager", DoNotGenerateAcw = true)]
    public sealed class CookieSyncManager : Java.Lang.Object
    {
        static readonly CookieSyncManager _instance = new CookieSyncManager();
        public static CookieSyncManager CreateInstance(Context context) => _instance;
        public static CookieSyncManager Instance => _instance;
        public void Sync() { }
        public void StopSync() { }
    }

    /// <summary>Form data and passwords are never stored by the stand-in's WebView: nothing to clear.</summary>
    [Register("android/webkit/WebViewDatabase", DoNotGenerateAcw = true)]
    public class WebViewDatabase : Java.Lang.Object
    {
        static readonly WebViewDatabase _instance = new WebViewDatabase();
        public static WebViewDatabase GetInstance(Context context) => _instance;
        public void ClearFormData() { }
        public void ClearHttpAuthUsernamePassword() { }
        public void ClearUsernamePassword() { }
    }
}

namespace Android.Widget
{
    /// <summary>
    /// The AbsoluteLayout here has no LayoutParams with x and y, and its inherited OnLayout is
    /// empty, so children are not positioned as on Android.
    /// </summary>
    [Register("android/widget/AbsoluteLayout", DoNotGenerateAcw = true)]
    public class AbsoluteLayout : ViewGroup
    {
        public AbsoluteLayout(Context context) : base(context) { }
        public AbsoluteLayout(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public AbsoluteLayout(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
        protected AbsoluteLayout(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
    }
}
