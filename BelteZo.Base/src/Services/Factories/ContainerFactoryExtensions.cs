using System;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Threading.Tasks;
using BelteZo.Base.Bootstrap;

namespace BelteZo.Base.Services.Factories
{
    internal static class ContainerFactoryExtensions
    {
        /// <summary>
        /// Asks the factory's key resolver for the service key. A factory registered with one,
        /// two or three arguments holds a resolver of that many; it gets that many of the three
        /// slots, then the token. No resolver (e.g. after Dispose) gives a null key.
        /// </summary>
        internal static async Task<object> GetKeyAsync<TService, T, TParam1, TParam2, TParam3>(this ContainerFactory<TService, T> factory, TParam1 param1, TParam2 param2, TParam3 param3, CancellationToken cancellationToken)
        {
            // Each factory class declares its own KeyResolver; the one of the factory's own class
            // is the one the container's initializer set.
            var keyResolver = factory.GetType()
                                     .GetProperty("KeyResolver", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)?
                                     .GetValue(factory) as Delegate;
            if (keyResolver is null)
            {
                return null;
            }

            var parameterCount = keyResolver.GetType().GetMethod("Invoke").GetParameters().Length;
            var arguments = new object[] { param1, param2, param3 }.Take(parameterCount - 1).Append(cancellationToken).ToArray();

            try
            {
                return await ((Task<object>)keyResolver.DynamicInvoke(arguments)).ConfigureAwait(false);
            }
            catch (TargetInvocationException ex) when (ex.InnerException is not null)
            {
                ExceptionDispatchInfo.Capture(ex.InnerException).Throw();
                throw;
            }
        }
    }
}
