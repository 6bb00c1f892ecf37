using System.Diagnostics;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text.RegularExpressions;
using BelteZo.Api.Client;
using BelteZo.Base.Essentials;
using BelteZo.Base.Services.Api;
using BelteZo.Base.Services.Monitoring;
using BelteZo.Base.Services.Serialization;
using BelteZo.Base.Services.Token;
using BelteZo.Base.ViewServices;
using BelteZo.Models.Api;

namespace BelteZo.Tests.Backend
{
    /// <summary>
    /// The backend stand-in (stubs/Backend) for tests that go through the app's API client, on the
    /// address the app's settings name. One instance serves the whole test run: one already
    /// answering there is used as it is, else the built stand-in is started as a child process
    /// (ended with the test run). Its state lives for the run, so tests compare against what they
    /// read before acting.
    /// </summary>
    public static class BackendHost
    {
        /// <summary>The API host the app's settings name (api.<ENV>.json).</summary>
        public static readonly string Url = BelteZo.Api.ApiConfigurationManager.Environment["Host"];

        /// <summary>The signed-up user of the seed (stubs/Backend/seed.json).</summary>
        public const string Phone = "00971501234567";
        public const string Password = "dubai@2024";

        private static readonly Lazy<bool> Started = new Lazy<bool>(Start);
        private static readonly List<string> ConsoleLines = new List<string>();

        /// <summary>True when this test run started the backend, so its console (the SMS it sends) can be read.</summary>
        public static bool StartedHere => Started.Value;

        public static void EnsureStarted() => _ = Started.Value;

        /// <summary>The last one-time password the backend sent to the phone number (only when <see cref="StartedHere"/>).</summary>
        public static string LastOtp(string phone)
        {
            lock (ConsoleLines)
            {
                var sms = ConsoleLines.LastOrDefault(line => line.StartsWith($"SMS to {phone}: "));
                return sms == null ? null : Regex.Match(sms, @": (\d+) ").Groups[1].Value;
            }
        }

        /// <summary>The last e-mail the backend sent to the address, as its console shows it (only when <see cref="StartedHere"/>).</summary>
        public static string LastEmail(string address)
        {
            lock (ConsoleLines)
            {
                return ConsoleLines.LastOrDefault(line => line.StartsWith($"E-mail to {address}: "));
            }
        }

        /// <summary>
        /// Opens the sign-in page at the app's login URL, fills in the form and posts it, as the
        /// app's web view does. Returns where the page redirects to (the app's redirect URI with
        /// the code), or null when the page comes back instead (wrong password).
        /// </summary>
        public static async Task<Uri> SignInAsync(string loginUrl, string phone, string password)
        {
            EnsureStarted();
            using var http = new HttpClient(new HttpClientHandler { AllowAutoRedirect = false });
            var page = await http.GetStringAsync(loginUrl);
            var fields = Regex.Matches(page, "<input type=\"hidden\" name=\"([^\"]+)\" value=\"([^\"]*)\">")
                .ToDictionary(m => m.Groups[1].Value, m => WebUtility.HtmlDecode(m.Groups[2].Value));
            fields["username"] = phone;
            fields["password"] = password;
            var action = Regex.Match(page, "<form [^>]*action=\"([^\"]+)\"").Groups[1].Value;
            using var answer = await http.PostAsync(new Uri(new Uri(loginUrl), action), new FormUrlEncodedContent(fields));
            return answer.StatusCode == HttpStatusCode.Found ? answer.Headers.Location : null;
        }

        /// <summary>The app's ApiClient, with the app's serializer, storage and connectivity; the platform parts (HTTP handler, device) are plain.</summary>
        public static ApiClient CreateApiClient(IEventTrackingManager tracker = null)
        {
            EnsureStarted();
            tracker ??= Stub<IEventTrackingManager>.Of(_ => null);
            return new ApiClient(new JsonSerializer(),
                Stub<IHttpMessageHandlerFactory>.Of(_ => new HttpClientHandler()),
                new ConnectivityService(),
                tracker,
                new SecureStorage(new JsonSerializer(), tracker),
                Stub<IPlatformService>.Of(m => m.Name == nameof(IPlatformService.GetDeviceOsVersion) ? "14" : null));
        }

        /// <summary>A token manager that hands out the given token, for Api classes called on behalf of a signed-in user.</summary>
        public static ITokenManager TokenManager(Token token) => Stub<ITokenManager>.Of(m => m.ReturnType == typeof(Task<Token>) ? Task.FromResult(token) : Task.CompletedTask);

        private static bool Start()
        {
            if (Answers())
            {
                return false;
            }

            // The stand-in is built with the tests (a ProjectReference that only orders the build)
            // and run as its own process, as the app would reach it.
            var configuration = typeof(BackendHost).Assembly.GetCustomAttribute<AssemblyConfigurationAttribute>().Configuration;
            var root = new DirectoryInfo(AppContext.BaseDirectory);
            while (root != null && !File.Exists(Path.Combine(root.FullName, "BelteZo.sln")))
            {
                root = root.Parent;
            }

            var dll = Path.Combine(root?.FullName ?? ".", "stubs", "Backend", "bin", configuration, "net10.0", "Backend.dll");
            var start = new ProcessStartInfo(Environment.GetEnvironmentVariable("DOTNET_HOST_PATH") ?? "dotnet") { RedirectStandardOutput = true, UseShellExecute = false };
            start.ArgumentList.Add(dll);
            start.ArgumentList.Add("--urls");
            start.ArgumentList.Add(Url);
            var process = Process.Start(start);
            process.OutputDataReceived += (_, line) =>
            {
                lock (ConsoleLines)
                {
                    ConsoleLines.Add(line.Data ?? string.Empty);
                }
            };
            process.BeginOutputReadLine();
            AppDomain.CurrentDomain.ProcessExit += (_, _) => { if (!process.HasExited) process.Kill(); };
            for (var waited = 0; !Answers(); waited += 100)
            {
                if (waited > 30000 || process.HasExited)
                {
                    throw new InvalidOperationException($"The backend stand-in ({dll}) did not start on {Url}.");
                }

                Thread.Sleep(100);
            }

            return true;
        }

        private static bool Answers()
        {
            using var client = new TcpClient();
            try
            {
                return client.ConnectAsync("127.0.0.1", new Uri(Url).Port).Wait(500) && client.Connected;
            }
            catch (AggregateException)
            {
                return false;
            }
        }
    }

    /// <summary>An interface whose calls all go to one function (for the platform parts the tests do not exercise).</summary>
    public class Stub<T> : DispatchProxy
    {
        private Func<MethodInfo, object> _answer;

        public static T Of(Func<MethodInfo, object> answer)
        {
            var stub = Create<T, Stub<T>>();
            ((Stub<T>)(object)stub)._answer = answer;
            return stub;
        }

        protected override object Invoke(MethodInfo targetMethod, object[] args) =>
            _answer(targetMethod) ?? (targetMethod.ReturnType == typeof(Task) ? Task.CompletedTask : null);
    }
}
