using System;
using System.Threading;
using System.Threading.Tasks;
using DryIoc;
using BelteZo.Base.Services.Factories;
using BelteZo.Models.Attributes;

namespace BelteZo.Base.Bootstrap
{
    /// <summary>
    /// Preserve on all members keeps them from being stripped, since they are reached through
    /// IContainer and by the container rather than called directly.
    /// </summary>
    [Preserve(AllMembers = true)]
    public class Container : IContainer
    {
        /// <summary>
        /// Every registration and resolution in this class goes through this one DryIoc container,
        /// so a scope opened here sees every registration made so far.
        /// </summary>
        private readonly global::DryIoc.Container _container;

        public Container()
        {
            // Tracking disposable transients lets the container or the open scope dispose
            // transient services it creates. Without it, transients implementing IDisposable would
            // be left to the caller. The fast expression compiler is turned off, so resolution
            // delegates use the standard expression compiler.
            _container = new DryIoc.Container(rule => rule.WithTrackingDisposableTransients().WithoutFastExpressionCompiler());
        }

        /// <summary>
        /// Registers the singleton.
        /// </summary>
        /// <typeparam name="TInterface">The type of the t interface.</typeparam>
        /// <typeparam name="TImplementation">The type of the t implementation.</typeparam>
        public void RegisterSingleton<TInterface, TImplementation>(object? key = null, (Type, object)[]? subDependenciesKeys = null)
            where TInterface : class
            where TImplementation : class, TInterface
        {
            // Replace means a later call for the same service type and key overrides the earlier
            // one. The last module registered wins, unlike the IfNeeded variants, which keep the
            // first.
            _container.Register<TInterface, TImplementation>(Reuse.Singleton, made: GenerateMadeOf(subDependenciesKeys), ifAlreadyRegistered: IfAlreadyRegistered.Replace, serviceKey: key);
        }

        /// <summary>
        /// Registers the singleton.
        /// </summary>
        /// <typeparam name="TImplementation">The type of the t implementation.</typeparam>
        public void RegisterSingleton<TImplementation>(object? key = null, (Type, object)[]? subDependenciesKeys = null)
            where TImplementation : class
        {
            // Registers the implementation as its own service type. It is resolvable only by
            // TImplementation, not by any interface it implements.
            _container.Register<TImplementation>(Reuse.Singleton, made: GenerateMadeOf(subDependenciesKeys), ifAlreadyRegistered: IfAlreadyRegistered.Replace, serviceKey: key);
        }

        /// <summary>
        /// Registers the singleton.
        /// </summary>
        /// <typeparam name="TService">The type of the t service.</typeparam>
        /// <param name="creator">The creator.</param>
        public void RegisterSingleton<TService>(Func<TService> creator, object? key = null) where TService : class
        {
            // The creator runs once, on first resolve, and its result is kept for the container's
            // lifetime. It takes no arguments, so it cannot receive other services from the
            // container.
            _container.RegisterDelegate(creator, Reuse.Singleton, ifAlreadyRegistered: IfAlreadyRegistered.Replace, serviceKey: key);
        }

        /// <summary>
        /// Registers the singleton if needed.
        /// </summary>
        /// <typeparam name="TService">The type of the t service.</typeparam>
        /// <typeparam name="TImplementation">The type of the t implementation.</typeparam>
        public void RegisterSingletonIfNeeded<TService, TImplementation>(object? key = null, (Type, object)[]? subDependenciesKeys = null)
            where TService : class
            where TImplementation : class, TService
        {
            // Keep turns this into a default. If TService is already registered under the same
            // key, this call does nothing, so a module can offer a fallback that the app's own
            // registrations override.
            _container.Register<TService, TImplementation>(Reuse.Singleton, made: GenerateMadeOf(subDependenciesKeys), ifAlreadyRegistered: IfAlreadyRegistered.Keep, serviceKey: key);
        }

        /// <summary>
        /// Registers the singleton if needed.
        /// </summary>
        /// <typeparam name="TImplementation">The type of the t implementation.</typeparam>
        public void RegisterSingletonIfNeeded<TImplementation>(object? key = null, (Type, object)[]? subDependenciesKeys = null)
            where TImplementation : class
        {
            _container.Register<TImplementation>(Reuse.Singleton, made: GenerateMadeOf(subDependenciesKeys), ifAlreadyRegistered: IfAlreadyRegistered.Keep, serviceKey: key);
        }

        /// <summary>
        /// Registers the singleton if needed.
        /// </summary>
        /// <typeparam name="TService">The type of the t service.</typeparam>
        /// <param name="creator">The creator.</param>
        public void RegisterSingletonIfNeeded<TService>(Func<TService> creator, object? key = null) where TService : class
        {
            _container.RegisterDelegate(creator, Reuse.Singleton, ifAlreadyRegistered: IfAlreadyRegistered.Keep, serviceKey: key);
        }

        /// <summary>
        /// Registers IFactory&lt;TService&gt; with no key, so only one factory per TService exists.
        /// A second call replaces the factory type and adds another initializer.
        /// </summary>
        public void RegisterSingletonFactory<TService, T>(Func<T, CancellationToken, Task<object>> keyResolver)
        {
            // The factory receives its IResolverContext through the constructor. Keys it returns
            // are resolved against whichever context creates it.
            _container.Register<IFactory<TService>, ContainerFactory<TService, T>>(Reuse.Singleton, ifAlreadyRegistered: IfAlreadyRegistered.Replace);

            // The resolver is set after construction because it is a delegate supplied at
            // registration, not a container service. This initializer runs every time
            // IFactory<TService> is resolved, and it only assigns when the resolved implementation
            // is this closed type.
            _container.RegisterInitializer<IFactory<TService>>((service, resolver) => { if (service is ContainerFactory<TService, T> factory) factory.KeyResolver = keyResolver; });
        }

        public void RegisterSingletonFactory<TService, T1, T2>(Func<T1, T2, CancellationToken, Task<object>> keyResolver)
        {
            // The two-argument factory derives from the one-argument one and declares its own
            // KeyResolver. The initializer below assigns that derived property through the cast.
            _container.Register<IFactory<TService>, ContainerFactory<TService, T1, T2>>(Reuse.Singleton, ifAlreadyRegistered: IfAlreadyRegistered.Replace);

            _container.RegisterInitializer<IFactory<TService>>((service, resolver) => { if (service is ContainerFactory<TService, T1, T2> factory) factory.KeyResolver = keyResolver; });
        }

        public void RegisterSingletonFactory<TService, T1, T2, T3>(Func<T1, T2, T3, CancellationToken, Task<object>> keyResolver)
        {
            _container.Register<IFactory<TService>, ContainerFactory<TService, T1, T2, T3>>(Reuse.Singleton, ifAlreadyRegistered: IfAlreadyRegistered.Replace);

            _container.RegisterInitializer<IFactory<TService>>((service, resolver) => { if (service is ContainerFactory<TService, T1, T2, T3> factory) factory.KeyResolver = keyResolver; });
        }

        /// <summary>
        /// Registers the transient.
        /// </summary>
        /// <typeparam name="TInterface">The type of the t interface.</typeparam>
        /// <typeparam name="TImplementation">The type of the t implementation.</typeparam>
        public void RegisterTransient<TInterface, TImplementation>(object? key = null, (Type, object)[]? subDependenciesKeys = null)
            where TInterface : class
            where TImplementation : class, TInterface
        {
            _container.Register<TInterface, TImplementation>(Reuse.Transient, made: GenerateMadeOf(subDependenciesKeys), ifAlreadyRegistered: IfAlreadyRegistered.Replace, serviceKey: key);
        }

        /// <summary>
        /// Registers the transient.
        /// </summary>
        /// <typeparam name="TImplementation">The type of the t implementation.</typeparam>
        public void RegisterTransient<TImplementation>(object? key = null, (Type, object)[]? subDependenciesKeys = null)
            where TImplementation : class
        {
            _container.Register<TImplementation>(Reuse.Transient, made: GenerateMadeOf(subDependenciesKeys), ifAlreadyRegistered: IfAlreadyRegistered.Replace, serviceKey: key);
        }

        /// <summary>
        /// Registers the transient.
        /// </summary>
        /// <typeparam name="TService">The type of the t service.</typeparam>
        /// <param name="creator">The creator.</param>
        public void RegisterTransient<TService>(Func<TService> creator, object? key = null) where TService : class
        {
            _container.RegisterDelegate(creator, Reuse.Transient, ifAlreadyRegistered: IfAlreadyRegistered.Replace, serviceKey: key);
        }

        /// <summary>
        /// Registers the transient if needed.
        /// </summary>
        /// <typeparam name="TService">The type of the t service.</typeparam>
        /// <typeparam name="TImplementation">The type of the t implementation.</typeparam>
        public void RegisterTransientIfNeeded<TService, TImplementation>(object? key = null, (Type, object)[]? subDependenciesKeys = null)
            where TService : class
            where TImplementation : class, TService
        {
            _container.Register<TService, TImplementation>(Reuse.Transient, made: GenerateMadeOf(subDependenciesKeys), ifAlreadyRegistered: IfAlreadyRegistered.Keep, serviceKey: key);
        }

        /// <summary>
        /// Registers the transient if needed.
        /// </summary>
        /// <typeparam name="TImplementation">The type of the t implementation.</typeparam>
        public void RegisterTransientIfNeeded<TImplementation>(object? key = null, (Type, object)[]? subDependenciesKeys = null)
            where TImplementation : class
        {
            _container.Register<TImplementation>(Reuse.Transient, made: GenerateMadeOf(subDependenciesKeys), ifAlreadyRegistered: IfAlreadyRegistered.Keep, serviceKey: key);
        }

        /// <summary>
        /// Registers the transient if needed.
        /// </summary>
        /// <typeparam name="TService">The type of the t service.</typeparam>
        /// <param name="creator">The creator.</param>
        public void RegisterTransientIfNeeded<TService>(Func<TService> creator, object? key = null) where TService : class
        {
            _container.RegisterDelegate(creator, Reuse.Transient, ifAlreadyRegistered: IfAlreadyRegistered.Keep, serviceKey: key);
        }

        /// <summary>
        /// Transient factories are built anew on each resolve. Each instance receives the
        /// keyResolver again through the initializer.
        /// </summary>
        public void RegisterTransientFactory<TService, T>(Func<T, CancellationToken, Task<object>> keyResolver)
        {
            _container.Register<IFactory<TService>, ContainerFactory<TService, T>>(Reuse.Transient, ifAlreadyRegistered: IfAlreadyRegistered.Replace);

            _container.RegisterInitializer<IFactory<TService>>((service, resolver) => { if (service is ContainerFactory<TService, T> factory) factory.KeyResolver = keyResolver; });
        }

        public void RegisterTransientFactory<TService, T1, T2>(Func<T1, T2, CancellationToken, Task<object>> keyResolver)
        {
            _container.Register<IFactory<TService>, ContainerFactory<TService, T1, T2>>(Reuse.Transient, ifAlreadyRegistered: IfAlreadyRegistered.Replace);

            _container.RegisterInitializer<IFactory<TService>>((service, resolver) => { if (service is ContainerFactory<TService, T1, T2> factory) factory.KeyResolver = keyResolver; });
        }

        public void RegisterTransientFactory<TService, T1, T2, T3>(Func<T1, T2, T3, CancellationToken, Task<object>> keyResolver)
        {
            _container.Register<IFactory<TService>, ContainerFactory<TService, T1, T2, T3>>(Reuse.Transient, ifAlreadyRegistered: IfAlreadyRegistered.Replace);

            _container.RegisterInitializer<IFactory<TService>>((service, resolver) => { if (service is ContainerFactory<TService, T1, T2, T3> factory) factory.KeyResolver = keyResolver; });
        }

        /// <summary>
        /// Registers the scope.
        /// </summary>
        /// <typeparam name="TInterface">The type of the t interface.</typeparam>
        /// <typeparam name="TImplementation">The type of the t implementation.</typeparam>
        public void RegisterScope<TInterface, TImplementation>(object? key = null, (Type, object)[]? subDependenciesKeys = null)
            where TInterface : class
            where TImplementation : class, TInterface
        {
            _container.Register<TInterface, TImplementation>(Reuse.Scoped, made: GenerateMadeOf(subDependenciesKeys), ifAlreadyRegistered: IfAlreadyRegistered.Replace, serviceKey: key);
        }

        /// <summary>
        /// Registers the scope.
        /// </summary>
        /// <typeparam name="TImplementation">The type of the t implementation.</typeparam>
        public void RegisterScope<TImplementation>(object? key = null, (Type, object)[]? subDependenciesKeys = null)
            where TImplementation : class
        {
            _container.Register<TImplementation>(Reuse.Scoped, made: GenerateMadeOf(subDependenciesKeys), ifAlreadyRegistered: IfAlreadyRegistered.Replace, serviceKey: key);
        }

        /// <summary>
        /// Registers the scope.
        /// </summary>
        /// <typeparam name="TService">The type of the t service.</typeparam>
        /// <param name="creator">The creator.</param>
        public void RegisterScope<TService>(Func<TService> creator, object? key = null) where TService : class
        {
            _container.RegisterDelegate(creator, Reuse.Scoped, ifAlreadyRegistered: IfAlreadyRegistered.Replace, serviceKey: key);
        }

        /// <summary>
        /// Registers the scope if needed.
        /// </summary>
        /// <typeparam name="TService">The type of the t service.</typeparam>
        /// <typeparam name="TImplementation">The type of the t implementation.</typeparam>
        public void RegisterScopeIfNeeded<TService, TImplementation>(object? key = null, (Type, object)[]? subDependenciesKeys = null)
            where TService : class
            where TImplementation : class, TService
        {
            _container.Register<TService, TImplementation>(Reuse.Scoped, made: GenerateMadeOf(subDependenciesKeys), ifAlreadyRegistered: IfAlreadyRegistered.Keep, serviceKey: key);
        }

        /// <summary>
        /// Registers the scope if needed.
        /// </summary>
        /// <typeparam name="TImplementation">The type of the t implementation.</typeparam>
        public void RegisterScopeIfNeeded<TImplementation>(object? key = null, (Type, object)[]? subDependenciesKeys = null)
            where TImplementation : class
        {
            _container.Register<TImplementation>(Reuse.Scoped, made: GenerateMadeOf(subDependenciesKeys), ifAlreadyRegistered: IfAlreadyRegistered.Keep, serviceKey: key);
        }

        /// <summary>
        /// Registers the scope if needed.
        /// </summary>
        /// <typeparam name="TService">The type of the t service.</typeparam>
        /// <param name="creator">The creator.</param>
        public void RegisterScopeIfNeeded<TService>(Func<TService> creator, object? key = null) where TService : class
        {
            _container.RegisterDelegate(creator, Reuse.Scoped, ifAlreadyRegistered: IfAlreadyRegistered.Keep, serviceKey: key);
        }

        /// <summary>
        /// Scoped factories are resolvable only inside a scope from BeginScope. The resolver
        /// context they capture is that scope.
        /// </summary>
        public void RegisterScopeFactory<TService, T>(Func<T, CancellationToken, Task<object>> keyResolver)
        {
            _container.Register<IFactory<TService>, ContainerFactory<TService, T>>(Reuse.Scoped, ifAlreadyRegistered: IfAlreadyRegistered.Replace);

            _container.RegisterInitializer<IFactory<TService>>((service, resolver) => { if (service is ContainerFactory<TService, T> factory) factory.KeyResolver = keyResolver; });
        }

        public void RegisterScopeFactory<TService, T1, T2>(Func<T1, T2, CancellationToken, Task<object>> keyResolver)
        {
            _container.Register<IFactory<TService>, ContainerFactory<TService, T1, T2>>(Reuse.Scoped, ifAlreadyRegistered: IfAlreadyRegistered.Replace);

            _container.RegisterInitializer<IFactory<TService>>((service, resolver) => { if (service is ContainerFactory<TService, T1, T2> factory) factory.KeyResolver = keyResolver; });
        }

        public void RegisterScopeFactory<TService, T1, T2, T3>(Func<T1, T2, T3, CancellationToken, Task<object>> keyResolver)
        {
            _container.Register<IFactory<TService>, ContainerFactory<TService, T1, T2, T3>>(Reuse.Scoped, ifAlreadyRegistered: IfAlreadyRegistered.Replace);

            _container.RegisterInitializer<IFactory<TService>>((service, resolver) => { if (service is ContainerFactory<TService, T1, T2, T3> factory) factory.KeyResolver = keyResolver; });
        }

        /// <summary>
        /// Converts (dependency type, service key) pairs into a constructor-parameter rule. A
        /// constructor parameter of a listed type is then resolved under the paired key instead of
        /// the default registration. For example, [(typeof(IStore), "local")] makes an IStore
        /// parameter resolve the service keyed "local".
        /// </summary>
        private Made? GenerateMadeOf((Type, object)[]? subDependenciesKeys = null)
        {
            // Null means no Made, so DryIoc applies its default constructor selection and unkeyed
            // parameter resolution.
            if (subDependenciesKeys is null || subDependenciesKeys.Length == 0)
            {
                return null;
            }

            var parameters = Parameters.Of;
            // When the same type appears twice, the later pair is applied on top of the earlier
            // rule in this chain.
            foreach ((Type dependencyType, object serviceKey) in subDependenciesKeys)
            {
                parameters = parameters.Type(dependencyType, serviceKey: serviceKey);
            }

            return Made.Of(parameters: parameters);
        }

        /// <summary>
        /// Removes only the unkeyed registration whose service type is TImplementation. Keyed
        /// registrations and registrations made under an interface type stay in place.
        /// </summary>
        public void Unregister<TImplementation>()
            where TImplementation : class
        {
            _container.Unregister<TImplementation>();
        }

        /// <summary>
        /// Resolves this instance.
        /// </summary>
        /// <typeparam name="TService">The type of the t service.</typeparam>
        public TService Resolve<TService>()
        {
            // Resolves from the root container. A scoped service requested here, outside any
            // scope, is not resolved from a scope.
            return _container.Resolve<TService>();
        }

        public TService Resolve<TService>(object key)
        {
            // The key must equal the serviceKey used at registration, for example a string or an
            // enum value.
            return _container.Resolve<TService>(key);
        }

        public IContainerScope BeginScope()
        {
            // The opened scope is a child resolver context over the same registrations. Scoped
            // instances live until the returned ContainerScope is disposed.
            return new ContainerScope(((IResolverContext)_container).OpenScope());
        }

        /// <summary>
        /// Gets the current application Container.
        /// </summary>
        /// <value>
        /// The current.
        /// </value>
        public static IContainer Current { get; } = new Container();
    }
}
