/*
 * Lets a task run without being awaited: the async void extension awaits it and routes any
 * exception to an optional error handler instead of letting it escape.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using BelteZo.Base.ErrorManagement;

namespace BelteZo.Base.Utilities
{
    public static class TaskUtilities
    {
        public static async void FireAndForgetSafeAsync(this Task task, IErrorHandler handler = null, CancellationToken ct = default(CancellationToken))
        {
            try
            {
                await task;
            }
            catch (Exception ex)
            {
                // A failure inside the handler is passed on with no handler, so it is swallowed
                // rather than reported again.
                handler?.HandleErrorAsync(ex, ct).FireAndForgetSafeAsync(null, ct); 
            }
        }
    }
}
