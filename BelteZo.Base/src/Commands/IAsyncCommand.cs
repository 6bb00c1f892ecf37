/*
 * Extends ICommand with parameterless asynchronous execution in awaited, non-blocking and
 * error-handler forms; ExecuteSafeAsync takes the IErrorHandler to use.
 */
using System.Threading.Tasks;
using System.Windows.Input;
using BelteZo.Base.ErrorManagement;

namespace BelteZo.Base.Commands
{
    public interface IAsyncCommand : ICommand
    {
        Task ExecuteAsync();

        Task ExecuteNonBlockingAsync();

        Task ExecuteSafeAsync(IErrorHandler errorHandler);

        void RaiseCanExecuteChanged();
    }
}
