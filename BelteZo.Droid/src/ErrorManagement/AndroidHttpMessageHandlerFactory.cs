using System.Net;
using System.Net.Http;
using BelteZo.Base.ErrorManagement;
using BelteZo.Base.Services.Api;

namespace BelteZo.Droid.ErrorManagement
{
    /// <summary>
    /// Keeps one handler per factory instance so connections are reused. Creation is not locked, so
    /// concurrent first calls can each build their own handler. The handler is .NET's own
    /// HttpClientHandler, which stands where Xamarin.Android's AndroidHttpMessageHandler stood.
    /// </summary>
    public class AndroidHttpMessageHandlerFactory : IHttpMessageHandlerFactory
    {
        private HttpClientHandler _handler = null;

        public AndroidHttpMessageHandlerFactory()
        {
        }

        public HttpMessageHandler GetOrCreate()
        {
            if (_handler == null)
            {
                // Only gzip responses are decompressed automatically.
                _handler = new HttpClientHandler()
                {
                    AutomaticDecompression = DecompressionMethods.GZip
                };
            }

            return _handler;
        }
    }
}
