/*
 * Wraps a typed result with the HTTP response headers and raw JSON text. The three properties are
 * set independently of one another.
 */
using System.Net.Http.Headers;

namespace BelteZo.Models
{
    public class ResponseWithHeaders<T>
    {
        public T TResult { get; set; }

        public HttpResponseHeaders Headers { get; set; }

        public string JsonData { get; set; }
    }
}
