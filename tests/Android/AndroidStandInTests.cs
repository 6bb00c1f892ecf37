using System.Net;
using System.Net.Sockets;
using Android.App;
using Android.Content;
using Android.Host;
using Android.OS;
using Android.Webkit;
using Android.Widget;

namespace BelteZo.Tests.AndroidPlatform
{
    public class GreetActivity : Activity
    {
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.activity_greet);
            var name = FindViewById<EditText>(Resource.Id.name_edit);
            var result = FindViewById<TextView>(Resource.Id.result_text);
            FindViewById<Button>(Resource.Id.greet_button).Click += (s, e) =>
            {
                result.Text = GetString(Resource.String.greeting, name.Text);
                result.Visibility = Android.Views.ViewStates.Visible;
            };
        }
    }

    public class PickActivity : Activity
    {
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetResult(Result.Ok, new Intent().PutExtra("picked", Intent.GetStringExtra("offer") + "!"));
            Finish();
        }
    }

    public class CallerActivity : Activity
    {
        public string Picked;

        protected override void OnActivityResult(int requestCode, Result resultCode, Intent data)
        {
            if (requestCode == 7 && resultCode == Result.Ok)
                Picked = data.GetStringExtra("picked");
        }
    }

    public class AndroidStandInTests : IDisposable
    {
        public void Dispose() => Device.Reset();

        [Fact]
        public void An_activity_inflates_its_layout_and_a_click_runs_its_handler()
        {
            var activity = Device.Launch(typeof(GreetActivity));

            Assert.Equal("Your name", Device.Find<EditText>("name_edit").Hint);
            Device.Type(Device.Find<EditText>("name_edit"), "Ana");
            Device.Click(Device.Find<Button>("greet_button"));

            Assert.Same(activity, Device.CurrentActivity);
            Assert.Equal("Hello Ana", Device.Find<TextView>("result_text").Text);
        }

        [Fact]
        public void A_result_set_by_the_started_activity_reaches_its_caller()
        {
            var caller = (CallerActivity)Device.Launch(typeof(CallerActivity));

            Device.Run(() => caller.StartActivityForResult(new Intent(caller, typeof(PickActivity)).PutExtra("offer", "tea"), 7));

            Assert.Equal("tea!", caller.Picked);
            Assert.Same(caller, Device.CurrentActivity);
            Assert.Single(Device.Activities);
        }

        sealed class CatchingClient : WebViewClient
        {
            public readonly List<string> Started = new List<string>();
            public string Caught;

            public override void OnPageStarted(WebView view, string url, Android.Graphics.Bitmap favicon) => Started.Add(url);

            public override bool ShouldOverrideUrlLoading(WebView view, IWebResourceRequest request)
            {
                if (request.Url.Scheme != "app")
                    return false;
                Caught = request.Url.ToString();
                return true;
            }
        }

        [Fact]
        public void A_web_form_is_posted_with_its_cookie_and_the_client_catches_the_redirect()
        {
            var port = FreePort();
            using var server = new HttpListener();
            server.Prefixes.Add($"http://127.0.0.1:{port}/");
            server.Start();
            _ = Task.Run(() => Serve(server));
            var activity = Device.Launch(typeof(Activity));
            var client = new CatchingClient();
            WebView web = null;

            Device.Run(() =>
            {
                web = new WebView(activity);
                web.SetWebViewClient(client);
                activity.SetContentView(web);
                web.LoadUrl($"http://127.0.0.1:{port}/login");
            });
            Device.Run(() => web.Forms.Single().Set("user", "ana").Submit());

            Assert.Equal("app://callback?code=ana", client.Caught);
            Assert.Equal(new[] { $"http://127.0.0.1:{port}/login", $"http://127.0.0.1:{port}/login" }, client.Started);
        }

        static int FreePort()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        // GET /login: a form and a session cookie; POST /login: redirects to the app's URI when the cookie came back.
        static async Task Serve(HttpListener server)
        {
            while (server.IsListening)
            {
                HttpListenerContext context;
                try { context = await server.GetContextAsync(); }
                catch (Exception) { return; }
                var response = context.Response;
                if (context.Request.HttpMethod == "GET")
                {
                    response.Headers.Add("Set-Cookie", "sid=42; Path=/");
                    var page = System.Text.Encoding.UTF8.GetBytes("<html><body><form method='post' action='/login'><input name='user'><input type='submit' value='Go'></form></body></html>");
                    response.ContentType = "text/html";
                    await response.OutputStream.WriteAsync(page);
                }
                else
                {
                    var body = await new StreamReader(context.Request.InputStream).ReadToEndAsync();
                    var user = WebUtility.UrlDecode(body.Split('=')[1]);
                    response.StatusCode = context.Request.Cookies["sid"]?.Value == "42" ? 302 : 403;
                    response.RedirectLocation = "app://callback?code=" + user;
                }
                response.Close();
            }
        }
    }
}
