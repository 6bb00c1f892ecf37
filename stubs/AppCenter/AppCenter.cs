// Stand-in for Microsoft App Center (Microsoft.AppCenter): there is no App Center service here, so starting it only notes which services were asked for.
using System;
using System.Diagnostics;

namespace Microsoft.AppCenter
{
    public static class AppCenter
    {
        public static void Start(string appSecret, params Type[] services)
        {
            Trace.WriteLine($"AppCenter (stand-in): start {string.Join(", ", Array.ConvertAll(services ?? Array.Empty<Type>(), s => s.Name))}");
        }
    }
}
