using System.Net;
using System.Net.Http;
using BelteZo.Base.ErrorManagement;
using BelteZo.Base.Services.Api;

namespace BelteZo.Droid.ErrorManagement
{
    /// <summary>
    /// Keeps one handler per factory instance so connections are reused. Creation is not locked, so
    /// concurrent first calls can each build their own handler.
    /// </summary>
    public class AndroidHttpMessageHandlerFactory : IHttpMessageHandlerFactory
    {
        private AndroidHttpMessageHandler _handler = null;

        public AndroidHttpMessageHandlerFactory()
        {
        }

        public HttpMessageHandler GetOrCreate()
        {
            if (_handler == null)
            {
                // Only gzip responses are decompressed automatically.
                _handler = new AndroidHttpMessageHandler()
                {
                    AutomaticDecompression = DecompressionMethods.GZip
                };
            }

            return _handler;
        }
    }
}
