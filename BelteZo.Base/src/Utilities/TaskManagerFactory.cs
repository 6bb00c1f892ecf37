/*
 * Hands out a new TaskManager on each Get call, all sharing the factory's error handler, so each
 * caller tracks its own cancellation sources.
 */
using BelteZo.Base.ErrorManagement;
using BelteZo.Base.ViewServices;

namespace BelteZo.Base.Utilities
{
    public class TaskManagerFactory : ITaskManagerFactory
    {
        private readonly IErrorHandler _errorHandler;

        public TaskManagerFactory(IErrorHandler errorHandler)
        {
            _errorHandler = errorHandler;
        }

        public TaskManager Get()
        {
            return new TaskManager(_errorHandler);
        }
    }
}
