/*
 * Declares an asynchronous factory that produces a TService, either with no inputs or built from
 * one to three typed arguments, and each request can be cancelled through a CancellationToken.
 */
using System.Threading;
using System.Threading.Tasks;

namespace BelteZo.Base.Bootstrap
{
    public interface IFactory<TService>
    {
        Task<TService> GetAsync(CancellationToken cancellationToken);
        /// <summary>
        /// The parameter types are generic on each method, so one factory can accept differently
        /// typed inputs on different calls.
        /// </summary>
        Task<TService> GetAsync<TParam>(TParam param, CancellationToken cancellationToken);
        Task<TService> GetAsync<TParam1, TParam2>(TParam1 param1, TParam2 param2, CancellationToken cancellationToken);
        Task<TService> GetAsync<TParam1, TParam2, TParam3>(TParam1 param1, TParam2 param2, TParam3 param3, CancellationToken cancellationToken);
    }
}
