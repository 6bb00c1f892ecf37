/*
 * Logging contract with two Error overloads, one for an exception and one for a plain message,
 * each taking optional string key-value parameters that default to null.
 */
using System;
using System.Collections.Generic;

namespace BelteZo.Base.Monitoring
{
    public interface IAppInsightsLogger
    {
        void Error(Exception exception, IDictionary<string, string> optionalParams = null);

        void Error(string message, IDictionary<string, string> optionalParams = null);
    }
}
