/*
 * Declares a single method that supplies an HttpMessageHandler.
 */
using System.Net.Http;

namespace BelteZo.Base.Services.Api
{
    public interface IHttpMessageHandlerFactory
    {
        HttpMessageHandler GetOrCreate();
    }
}
