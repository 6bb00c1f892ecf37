// Stand-in for App Center Crashes (Microsoft.AppCenter.Crashes): an error report goes to the trace output instead of the service.
using System;
using System.Collections.Generic;
using System.Diagnostics;

namespace Microsoft.AppCenter.Crashes
{
    public class Crashes
    {
        public static void TrackError(Exception exception, IDictionary<string, string> properties = null)
        {
            Trace.WriteLine($"AppCenter Crashes (stand-in): {exception?.GetType().Name}: {exception?.Message}");
        }
    }
}
