/*
 * These tests build a MoneyTransferApi on the real ApiClient and JsonSerializer, with the other
 * services answered by Fake, and check what reached the wire and how answers come back. A
 * OneRequestServer serves each test. Its handler rewrites only the port and then waits for the
 * serving task, so the recorded method, path, headers and body are set once the awaited API call
 * returns. Tracker collects the error reports ApiClient sends. Fake turns any interface into a
 * proxy whose calls are answered by a lambda over the method name and arguments.
 */
using System.Collections.Specialized;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using BelteZo.Api.Api.MoneyTransfer;
using BelteZo.Api.Client;
using BelteZo.Base.Services.Api;
using BelteZo.Base.Services.ErrorManagement.Exceptions;
using BelteZo.Base.Services.Essentials;
using BelteZo.Base.Services.Monitoring;
using BelteZo.Base.Services.Serialization;
using BelteZo.Base.Services.Token;
using BelteZo.Base.ViewServices;
using BelteZo.Models;
using BelteZo.Models.Api;
using BelteZo.Models.MultiLanguage;

namespace BelteZo.Tests.Api
{
    /// <summary>
    /// Drives the Api classes through the real ApiClient over HTTP to a local listener. The URL
    /// comes from the settings of this build (api.DEBUG.json); the handler the platform supplies
    /// records it and sends the request on to the listener's free port.
    /// </summary>
    public class ApiClientTests
    {
        [Fact]
        public async Task A_call_goes_to_the_settings_host_with_the_settings_headers_and_its_answer_is_read()
        {
            // The answer is a JSON array holding one reason with Id 8, which the last assertion
            // reads back through the deserialized list.
            using var server = new OneRequestServer(200, "application/json", "[{\"Id\":8,\"Reason\":\"Family support\"}]");
            var (api, _) = CreateMoneyTransferApi(server);

            var reasons = await api.GetMoneyTransferReasonsAsync(CancellationToken.None);

            // RequestedUrl is captured before ToListener swaps in the listener's port, so it still
            // has the host and port that the settings gave.
            Assert.Equal(BelteZo.Api.ApiConfigurationManager.Environment["Host"] + "/moneytransfer/v1/reasons", server.RequestedUrl);
            Assert.Equal("GET", server.Method);
            Assert.Equal("/moneytransfer/v1/reasons", server.Path);
            // The token fake answers every call with a Token whose access token is access-1. The
            // header is expected with a lowercase "bearer" scheme.
            Assert.Equal("bearer access-1", server.Headers["Authorization"]);
            Assert.Equal("local-subscription-key", server.Headers["Ocp-Apim-Subscription-Key"]);
            Assert.Equal("1", server.Headers["X-Api-Version"]);
            // The storage fake answers GetAsync with a Language whose Culture is "en", which
            // matches this expected header.
            Assert.Equal("en", server.Headers["Accept-Language"]);
            Assert.Equal("beltezo-android", server.Headers["X-Source-Client"]);
            Assert.Equal("no-cache", server.Headers["Cache-Control"]);
            Assert.Equal(8, Assert.Single(reasons).Id);
        }

        [Fact]
        public async Task An_error_answer_becomes_an_ApiException_carrying_the_error_code_and_is_logged_without_the_token()
        {
            // A 400 answer with a plain-text body. The test expects that body to become the
            // exception's message.
            using var server = new OneRequestServer(400, "text/plain", "TransferLimitExceeded");
            var (api, tracker) = CreateMoneyTransferApi(server);
            var request = new MoneyTransferCheckLimitRequest { UserId = "u1", CountryCode2 = "IN", Amount = 500m };

            var error = await Assert.ThrowsAsync<ApiException>(() => api.CheckLimitAsync(request, CancellationToken.None));

            Assert.Equal("TransferLimitExceeded", error.Message);
            Assert.Equal("POST", server.Method);
            Assert.Contains("\"CountryCode2\":\"IN\"", server.Body);
            var logged = Assert.Single(tracker.Errors);
            // The report keeps the Authorization header key, but its value must be masked as
            // "***".
            Assert.Equal("***", logged["header: Authorization"]);
            Assert.Equal(BelteZo.Api.ApiConfigurationManager.Environment["Host"] + "/moneytransfer/v1/limits/check", logged["uri"]);
        }

        /// <summary>
        /// Wires one server into a client. The handler factory returns the server's handler for
        /// every call, connectivity always reports true and the platform fake answers "14" to any
        /// method. The same storage fake goes to both the client and the API. Tracker is returned
        /// so that a test can read what was logged.
        /// </summary>
        private static (MoneyTransferApi, Tracker) CreateMoneyTransferApi(OneRequestServer server)
        {
            var tracker = new Tracker();
            // Only GetAsync gets an answer. Other storage calls get null, which Fake.Invoke turns
            // into a completed task or a default value.
            var storage = Fake.Of<ISecureStorage>(name => name == "GetAsync" ? new Language { Culture = "en" } : null);
            var client = new ApiClient(new JsonSerializer(),
                Fake.Of<IHttpMessageHandlerFactory>(_ => server.Handler),
                Fake.Of<IConnectivityService>(_ => true),
                tracker.Manager,
                storage,
                Fake.Of<IPlatformService>(_ => "14"));
            var tokens = Fake.Of<ITokenManager>(_ => new Token { AccessToken = "access-1" });
            return (new MoneyTransferApi(client, tokens, storage, new JsonSerializer()), tracker);
        }

        /// <summary>
        /// Records the error reports ApiClient sends to tracking.
        /// </summary>
        private class Tracker
        {
            public List<IDictionary<string, string>> Errors { get; } = new List<IDictionary<string, string>>();

            /// <summary>
            /// Each read of Manager builds a new proxy, but every proxy adds to this one Errors
            /// list. Only ErrorAsync calls whose first argument is an exception are kept, and the
            /// second argument is taken as the report.
            /// </summary>
            public IEventTrackingManager Manager => Fake.Of<IEventTrackingManager>((name, args) =>
            {
                if (name == "ErrorAsync" && args[0] is Exception)
                    Errors.Add((IDictionary<string, string>)args[1]);
                // Returning null lets Fake give a completed task or a default value, whatever the
                // tracking method returns.
                return null;
            });
        }

        /// <summary>
        /// An HttpListener on a free port of 127.0.0.1 that answers one request as told and keeps
        /// what it received.
        /// </summary>
        private sealed class OneRequestServer : IDisposable
        {
            private readonly HttpListener _listener = new HttpListener();
            private readonly Task _serving;

            public OneRequestServer(int status, string contentType, string answer)
            {
                // Binding to port 0 lets the OS choose a free port. The port is read, and the
                // probe is stopped so that HttpListener can bind the same port.
                var probe = new TcpListener(IPAddress.Loopback, 0);
                probe.Start();
                var port = ((IPEndPoint)probe.LocalEndpoint).Port;
                probe.Stop();

                _listener.Prefixes.Add($"http://127.0.0.1:{port}/");
                _listener.Start();
                Handler = new ToListener(this, port);
                // The serving task accepts exactly one request. It records the request, writes the
                // canned answer with the given status and content type, and closes the response.
                _serving = Task.Run(async () =>
                {
                    var context = await _listener.GetContextAsync();
                    Method = context.Request.HttpMethod;
                    Path = context.Request.Url.AbsolutePath;
                    Headers = context.Request.Headers;
                    using (var reader = new StreamReader(context.Request.InputStream))
                        Body = await reader.ReadToEndAsync();
                    var bytes = Encoding.UTF8.GetBytes(answer);
                    context.Response.StatusCode = status;
                    context.Response.ContentType = contentType;
                    await context.Response.OutputStream.WriteAsync(bytes);
                    context.Response.Close();
                });
            }

            public HttpMessageHandler Handler { get; }
            public string RequestedUrl { get; private set; }
            public string Method { get; private set; }
            public string Path { get; private set; }
            public NameValueCollection Headers { get; private set; }
            public string Body { get; private set; }

            /// <summary>
            /// Closing the listener stops it accepting. The serving task is not awaited here.
            /// </summary>
            public void Dispose()
            {
                _listener.Close();
            }

            private sealed class ToListener : DelegatingHandler
            {
                private readonly OneRequestServer _server;
                private readonly int _port;

                /// <summary>
                /// Proxies are turned off so that the request to the local port goes straight to
                /// the listener.
                /// </summary>
                public ToListener(OneRequestServer server, int port) : base(new HttpClientHandler { UseProxy = false })
                {
                    _server = server;
                    _port = port;
                }

                protected override async Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
                {
                    // The URL is recorded before the rewrite. UriBuilder keeps the scheme, host,
                    // path and query and changes only the port, so /moneytransfer/v1/reasons
                    // reaches the listener's free port.
                    _server.RequestedUrl = request.RequestUri.ToString();
                    request.RequestUri = new UriBuilder(request.RequestUri) { Port = _port }.Uri;
                    var response = await base.SendAsync(request, cancellationToken);
                    // Waiting for the serving task ensures that Method, Path, Headers and Body are
                    // all assigned before the API under test gets its response.
                    await _server._serving;
                    return response;
                }
            }
        }

        /// <summary>
        /// Implements an interface by answering each call from a function of the method name and
        /// arguments; no answer gives a completed task or the default value.
        /// </summary>
        public class Fake : DispatchProxy
        {
            /// <summary>
            /// Set by Of right after Create, before the proxy is handed out. Invoke calls it for
            /// every interface method.
            /// </summary>
            private Func<string, object[], object> _answer;

            /// <summary>
            /// Adapts an answer that depends only on the method name by ignoring the arguments.
            /// </summary>
            public static T Of<T>(Func<string, object> answer) where T : class => Of<T>((name, _) => answer(name));

            public static T Of<T>(Func<string, object[], object> answer) where T : class
            {
                // Create returns an instance of a generated class that implements T and derives
                // from Fake. Casting through object therefore reaches that instance's _answer
                // field.
                var fake = Create<T, Fake>();
                ((Fake)(object)fake)._answer = answer;
                return fake;
            }

            protected override object Invoke(MethodInfo method, object[] args)
            {
                var value = _answer(method.Name, args);
                var type = method.ReturnType;
                // A method returning a plain Task gets a completed task, whatever the answer was.
                if (type == typeof(Task))
                    return Task.CompletedTask;
                if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(Task<>))
                {
                    var result = type.GetGenericArguments()[0];
                    // An answer that is not a T is replaced by default(T). For example, nothing
                    // answered for a Task<bool> gives false, and a Language answered to a method
                    // returning Task<string> gives null.
                    value = value != null && result.IsInstanceOfType(value) ? value : (result.IsValueType ? Activator.CreateInstance(result) : null);
                    // FromResult is generic, so it is closed over the result type by reflection
                    // and invoked with the adjusted value.
                    return typeof(Task).GetMethod(nameof(Task.FromResult)).MakeGenericMethod(result).Invoke(null, new[] { value });
                }
                // Synchronous methods get the answer when it fits the return type, and otherwise a
                // default. Void counts as a value type but cannot be instantiated, so it is
                // excluded and gets null.
                return value != null && type.IsInstanceOfType(value) ? value : (type.IsValueType && type != typeof(void) ? Activator.CreateInstance(type) : null);
            }
        }
    }
}
