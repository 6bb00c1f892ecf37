/*
 * Extends ICommand with awaitable execution that takes a contravariant parameter of type T, plus a
 * way to signal that CanExecute changed.
 */
using System.Threading.Tasks;
using System.Windows.Input;

namespace BelteZo.Base.Commands
{
    public interface IAsyncCommand<in T> : ICommand
    {
        Task ExecuteAsync(T parameter);

        Task ExecuteNonBlockingAsync(T parameter);

        void RaiseCanExecuteChanged();
    }
}
