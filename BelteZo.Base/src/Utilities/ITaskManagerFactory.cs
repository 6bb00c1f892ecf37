/*
 * Factory contract whose single Get method returns a TaskManager synchronously.
 */
using BelteZo.Base.Bootstrap;

namespace BelteZo.Base.Utilities
{
    public interface ITaskManagerFactory
    {
        TaskManager Get();
    }
}
