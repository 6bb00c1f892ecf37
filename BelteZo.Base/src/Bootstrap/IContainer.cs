using System;
using System.Threading;
using System.Threading.Tasks;

namespace BelteZo.Base.Bootstrap
{
    /// <summary>
    /// IContainer.
    /// </summary>
    public interface IContainer
    {
        /// <summary>
        /// Registers the singleton.
        /// </summary>
        /// <typeparam name="TInterface">The type of the t interface.</typeparam>
        /// <typeparam name="TImplementation">The type of the t implementation.</typeparam>
        void RegisterSingleton<TInterface, TImplementation>(object? key = null, (Type, object)[]? subDependenciesKeys = null)
            where TInterface : class
            where TImplementation : class, TInterface;

        /// <summary>
        /// Registers the singleton.
        /// </summary>
        /// <typeparam name="TImplementation">The type of the t implementation.</typeparam>
        void RegisterSingleton<TImplementation>(object? key = null, (Type, object)[]? subDependenciesKeys = null)
            where TImplementation : class;

        /// <summary>
        /// Registers the singleton.
        /// </summary>
        /// <typeparam name="TService">The type of the t service.</typeparam>
        /// <param name="creator">The creator.</param>
        void RegisterSingleton<TService>(Func<TService> creator, object? key = null)
            where TService : class;

        /// <summary>
        /// Registers the singleton if needed.
        /// </summary>
        /// <typeparam name="TService">The type of the t service.</typeparam>
        /// <typeparam name="TImplementation">The type of the t implementation.</typeparam>
        void RegisterSingletonIfNeeded<TService, TImplementation>(object? key = null, (Type, object)[]? subDependenciesKeys = null)
            where TService : class
            where TImplementation : class, TService;

        /// <summary>
        /// Registers the singleton if needed.
        /// </summary>
        /// <typeparam name="TImplementation">The type of the t implementation.</typeparam>
        void RegisterSingletonIfNeeded<TImplementation>(object? key = null, (Type, object)[]? subDependenciesKeys = null)
            where TImplementation : class;

        /// <summary>
        /// Registers the singleton if needed.
        /// </summary>
        /// <typeparam name="TService">The type of the t service.</typeparam>
        /// <param name="creator">The creator.</param>
        void RegisterSingletonIfNeeded<TService>(Func<TService> creator, object? key = null)
            where TService : class;

        /// <summary>
        /// Registers the singleton factory used for multiple registeration of same type. For example View type.
        /// </summary>
        /// <typeparam name="TService">The type of the t service.</typeparam>
        /// <typeparam name="T">The type of the t.</typeparam>
        /// <param name="keyResolver">The key resolver.</param>
        void RegisterSingletonFactory<TService, T>(Func<T, CancellationToken, Task<object>> keyResolver);

        /// <summary>
        /// Registers the singleton factory.
        /// </summary>
        /// <typeparam name="TService">The type of the t service.</typeparam>
        /// <typeparam name="T1">The type of the t1.</typeparam>
        /// <typeparam name="T2">The type of the t2.</typeparam>
        /// <param name="keyResolver">The key resolver.</param>
        void RegisterSingletonFactory<TService, T1, T2>(Func<T1, T2, CancellationToken, Task<object>> keyResolver);

        /// <summary>
        /// Registers the singleton factory.
        /// </summary>
        /// <typeparam name="TService">The type of the t service.</typeparam>
        /// <typeparam name="T1">The type of the t1.</typeparam>
        /// <typeparam name="T2">The type of the t2.</typeparam>
        /// <typeparam name="T3">The type of the t3.</typeparam>
        /// <param name="keyResolver">The key resolver.</param>
        void RegisterSingletonFactory<TService, T1, T2, T3>(Func<T1, T2, T3, CancellationToken, Task<object>> keyResolver);

        /// <summary>
        /// Registers the transient.
        /// </summary>
        /// <typeparam name="TInterface">The type of the t interface.</typeparam>
        /// <typeparam name="TImplementation">The type of the t implementation.</typeparam>
        void RegisterTransient<TInterface, TImplementation>(object? key = null, (Type, object)[]? subDependenciesKeys = null)
            where TInterface : class
            where TImplementation : class, TInterface;

        /// <summary>
        /// Registers the transient.
        /// </summary>
        /// <typeparam name="TImplementation">The type of the t implementation.</typeparam>
        void RegisterTransient<TImplementation>(object? key = null, (Type, object)[]? subDependenciesKeys = null)
            where TImplementation : class;

        /// <summary>
        /// Registers the transient.
        /// </summary>
        /// <typeparam name="TService">The type of the t service.</typeparam>
        /// <param name="creator">The creator.</param>
        void RegisterTransient<TService>(Func<TService> creator, object? key = null)
            where TService : class;

        /// <summary>
        /// Registers the transient if needed.
        /// </summary>
        /// <typeparam name="TService">The type of the t service.</typeparam>
        /// <typeparam name="TImplementation">The type of the t implementation.</typeparam>
        void RegisterTransientIfNeeded<TService, TImplementation>(object? key = null, (Type, object)[]? subDependenciesKeys = null)
            where TService : class
            where TImplementation : class, TService;

        /// <summary>
        /// Registers the transient if needed.
        /// </summary>
        /// <typeparam name="TImplementation">The type of the t implementation.</typeparam>
        void RegisterTransientIfNeeded<TImplementation>(object? key = null, (Type, object)[]? subDependenciesKeys = null)
            where TImplementation : class;

        /// <summary>
        /// Registers the transient if needed.
        /// </summary>
        /// <typeparam name="TService">The type of the t service.</typeparam>
        /// <param name="creator">The creator.</param>
        void RegisterTransientIfNeeded<TService>(Func<TService> creator, object? key = null)
            where TService : class;

        /// <summary>
        /// Registers the transient factory.
        /// </summary>
        /// <typeparam name="TService">The type of the t service.</typeparam>
        /// <typeparam name="T">The type of the t.</typeparam>
        /// <param name="keyResolver">The key resolver.</param>
        void RegisterTransientFactory<TService, T>(Func<T, CancellationToken, Task<object>> keyResolver);

        /// <summary>
        /// Registers the transient factory.
        /// </summary>
        /// <typeparam name="TService">The type of the t service.</typeparam>
        /// <typeparam name="T1">The type of the t1.</typeparam>
        /// <typeparam name="T2">The type of the t2.</typeparam>
        /// <param name="keyResolver">The key resolver.</param>
        void RegisterTransientFactory<TService, T1, T2>(Func<T1, T2, CancellationToken, Task<object>> keyResolver);

        /// <summary>
        /// Registers the transient factory.
        /// </summary>
        /// <typeparam name="TService">The type of the t service.</typeparam>
        /// <typeparam name="T1">The type of the t1.</typeparam>
        /// <typeparam name="T2">The type of the t2.</typeparam>
        /// <typeparam name="T3">The type of the t3.</typeparam>
        /// <param name="keyResolver">The key resolver.</param>
        void RegisterTransientFactory<TService, T1, T2, T3>(Func<T1, T2, T3, CancellationToken, Task<object>> keyResolver);

        /// <summary>
        /// Registers the scope.
        /// </summary>
        /// <typeparam name="TInterface">The type of the t interface.</typeparam>
        /// <typeparam name="TImplementation">The type of the t implementation.</typeparam>
        void RegisterScope<TInterface, TImplementation>(object? key = null, (Type, object)[]? subDependenciesKeys = null)
            where TInterface : class
            where TImplementation : class, TInterface;

        /// <summary>
        /// Registers the scope.
        /// </summary>
        /// <typeparam name="TImplementation">The type of the t implementation.</typeparam>
        void RegisterScope<TImplementation>(object? key = null, (Type, object)[]? subDependenciesKeys = null)
            where TImplementation : class;

        /// <summary>
        /// Registers the scope.
        /// </summary>
        /// <typeparam name="TService">The type of the t service.</typeparam>
        /// <param name="creator">The creator.</param>
        void RegisterScope<TService>(Func<TService> creator, object? key = null)
            where TService : class;

        /// <summary>
        /// Registers the scope if needed.
        /// </summary>
        /// <typeparam name="TService">The type of the t service.</typeparam>
        /// <typeparam name="TImplementation">The type of the t implementation.</typeparam>
        void RegisterScopeIfNeeded<TService, TImplementation>(object? key = null, (Type, object)[]? subDependenciesKeys = null)
            where TService : class
            where TImplementation : class, TService;

        /// <summary>
        /// Registers the scope if needed.
        /// </summary>
        /// <typeparam name="TImplementation">The type of the t implementation.</typeparam>
        void RegisterScopeIfNeeded<TImplementation>(object? key = null, (Type, object)[]? subDependenciesKeys = null)
            where TImplementation : class;

        /// <summary>
        /// Registers the scope if needed.
        /// </summary>
        /// <typeparam name="TService">The type of the t service.</typeparam>
        /// <param name="creator">The creator.</param>
        void RegisterScopeIfNeeded<TService>(Func<TService> creator, object? key = null)
            where TService : class;

        /// <summary>
        /// Registers the scope factory.
        /// </summary>
        /// <typeparam name="TService">The type of the t service.</typeparam>
        /// <typeparam name="T">The type of the t.</typeparam>
        /// <param name="keyResolver">The key resolver.</param>
        void RegisterScopeFactory<TService, T>(global::System.Func<T, global::System.Threading.CancellationToken, global::System.Threading.Tasks.Task<object>> keyResolver);

        /// <summary>
        /// Registers the scope factory.
        /// </summary>
        /// <typeparam name="TService">The type of the t service.</typeparam>
        /// <typeparam name="T1">The type of the t1.</typeparam>
        /// <typeparam name="T2">The type of the t2.</typeparam>
        /// <param name="keyResolver">The key resolver.</param>
        void RegisterScopeFactory<TService, T1, T2>(Func<T1, T2, CancellationToken, Task<object>> keyResolver);

        /// <summary>
        /// Registers the scope factory.
        /// </summary>
        /// <typeparam name="TService">The type of the t service.</typeparam>
        /// <typeparam name="T1">The type of the t1.</typeparam>
        /// <typeparam name="T2">The type of the t2.</typeparam>
        /// <typeparam name="T3">The type of the t3.</typeparam>
        /// <param name="keyResolver">The key resolver.</param>
        void RegisterScopeFactory<TService, T1, T2, T3>(Func<T1, T2, T3, CancellationToken, Task<object>> keyResolver);

        /// <summary>
        /// Unregisters the implementation.
        /// </summary>
        /// <typeparam name="TImplementation">The type of the t implementation.</typeparam>
        void Unregister<TImplementation>()
            where TImplementation : class;

        /// <summary>
        /// Resolves this instance.
        /// </summary>
        /// <typeparam name="TService">The type of the t service.</typeparam>
        /// <returns>Instance </returns>
        TService Resolve<TService>();

        /// <summary>
        /// Resolves the specified key.
        /// </summary>
        /// <typeparam name="TService">The type of the t service.</typeparam>
        /// <param name="key">The key.</param>
        TService Resolve<TService>(object key);

        /// <summary>
        /// Begins the scope.
        /// </summary>
        IContainerScope BeginScope();
    }

    /// <summary>
    /// Resolver.
    /// </summary>
    public interface IContainerScope : IDisposable
    {
        /// <summary>
        /// Resolves this instance.
        /// </summary>
        /// <typeparam name="TService">The type of the t service.</typeparam>
        TService Resolve<TService>();

        /// <summary>
        /// Resolves the specified key.
        /// </summary>
        /// <typeparam name="TService">The type of the t service.</typeparam>
        /// <param name="key">The key.</param>
        TService Resolve<TService>(object key);
    }
}
