// Stand-in for DryIoc (the IoC container library): a small working container with the members BelteZo.Base.Bootstrap calls.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace DryIoc
{
    /// <summary>
    /// What a service is resolved through: the container itself or a scope opened on it.
    /// </summary>
    public interface IResolverContext : IDisposable
    {
        object Resolve(Type serviceType, object serviceKey);

        object Resolve(Type serviceType, IfUnresolved ifUnresolved);

        object Resolve(Type serviceType, object serviceKey, IfUnresolved ifUnresolved, Type requiredServiceType, object[] args);

        /// <summary>
        /// Opens a scope over the same registrations. Scoped services resolved through it live
        /// until it is disposed.
        /// </summary>
        IResolverContext OpenScope();
    }

    public class Container : IResolverContext
    {
        private readonly object _sync = new object();
        private readonly Dictionary<(Type ServiceType, object ServiceKey), Registration> _registrations = new();
        private readonly List<(Type Target, Action<object, IResolverContext> Initialize)> _initializers = new();
        private readonly Rules _rules;

        /// <summary>
        /// Singletons, and transients tracked while resolving from the container itself.
        /// </summary>
        private readonly InstanceStore _singletons = new InstanceStore();

        public Container(Func<Rules, Rules> configure)
        {
            _rules = configure is null ? Rules.Default : configure(Rules.Default);
        }

        public void Register<TService, TImplementation>(IReuse reuse, IfAlreadyRegistered ifAlreadyRegistered, Made made = null, object serviceKey = null)
            where TImplementation : TService
        {
            Add(new Registration(typeof(TService), serviceKey, reuse, typeof(TImplementation), null, made), ifAlreadyRegistered);
        }

        public void Register<TImplementation>(IReuse reuse, IfAlreadyRegistered ifAlreadyRegistered, Made made = null, object serviceKey = null)
        {
            Add(new Registration(typeof(TImplementation), serviceKey, reuse, typeof(TImplementation), null, made), ifAlreadyRegistered);
        }

        public void RegisterDelegate<TService>(Func<TService> factory, IReuse reuse, IfAlreadyRegistered ifAlreadyRegistered, object serviceKey = null)
        {
            Add(new Registration(typeof(TService), serviceKey, reuse, null, () => factory(), null), ifAlreadyRegistered);
        }

        /// <summary>
        /// The initializer runs on every resolve of a service that is a TTarget, after it is made
        /// or taken from its reuse. Initializers run in the order they were registered.
        /// </summary>
        public void RegisterInitializer<TTarget>(Action<TTarget, IResolverContext> initialize)
        {
            lock (_sync)
            {
                _initializers.Add((typeof(TTarget), (service, context) => initialize((TTarget)service, context)));
            }
        }

        /// <summary>
        /// Removes the registration of TService made without a service key.
        /// </summary>
        public void Unregister<TService>()
        {
            lock (_sync)
            {
                _registrations.Remove((typeof(TService), null));
            }
        }

        public TService Resolve<TService>()
        {
            return (TService)Resolve(typeof(TService), null, this, null);
        }

        public TService Resolve<TService>(object serviceKey)
        {
            return (TService)Resolve(typeof(TService), serviceKey, this, null);
        }

        public object Resolve(Type serviceType, object serviceKey)
        {
            return Resolve(serviceType, serviceKey, this, null);
        }

        public object Resolve(Type serviceType, IfUnresolved ifUnresolved)
        {
            return Resolve(serviceType, null, this, null);
        }

        public object Resolve(Type serviceType, object serviceKey, IfUnresolved ifUnresolved, Type requiredServiceType, object[] args)
        {
            CheckNoArgs(args);
            return Resolve(requiredServiceType ?? serviceType, serviceKey, this, null);
        }

        public IResolverContext OpenScope()
        {
            return new Scope(this);
        }

        /// <summary>
        /// Disposes the singletons and the transients tracked outside any scope, last made first.
        /// </summary>
        public void Dispose()
        {
            _singletons.Dispose();
        }

        private void Add(Registration registration, IfAlreadyRegistered ifAlreadyRegistered)
        {
            var id = (registration.ServiceType, registration.ServiceKey);
            lock (_sync)
            {
                if (ifAlreadyRegistered == IfAlreadyRegistered.Keep && _registrations.ContainsKey(id))
                {
                    return;
                }

                _registrations[id] = registration;
            }
        }

        private static void CheckNoArgs(object[] args)
        {
            if (args is not null && args.Length > 0)
            {
                throw new NotSupportedException("Resolve with extra arguments is not supported.");
            }
        }

        /// <summary>
        /// Resolves through the given context; scope is null when that context is the container.
        /// </summary>
        private object Resolve(Type serviceType, object serviceKey, IResolverContext context, InstanceStore scope)
        {
            return Resolve(serviceType, serviceKey, context, scope, new List<Registration>());
        }

        private object Resolve(Type serviceType, object serviceKey, IResolverContext context, InstanceStore scope, List<Registration> path)
        {
            Registration registration;
            List<(Type Target, Action<object, IResolverContext> Initialize)> initializers;
            lock (_sync)
            {
                _registrations.TryGetValue((serviceType, serviceKey), out registration);
                initializers = _initializers.ToList();
            }

            if (registration is null)
            {
                throw new ContainerException(serviceKey is null
                    ? $"Unable to resolve {serviceType}: it is not registered."
                    : $"Unable to resolve {serviceType} with service key '{serviceKey}': it is not registered.");
            }

            if (path.Contains(registration))
            {
                throw new ContainerException($"Recursive dependency: {string.Join(" -> ", path.Select(r => r.ServiceType.Name))} -> {serviceType.Name}.");
            }

            path.Add(registration);
            object instance;
            try
            {
                if (registration.Reuse == Reuse.Singleton)
                {
                    // Singletons and their dependencies are made at the container level, never in a scope.
                    instance = _singletons.GetOrAdd(registration, () => Create(registration, this, null, path));
                }
                else if (registration.Reuse == Reuse.Scoped)
                {
                    if (scope is null)
                    {
                        throw new ContainerException($"Unable to resolve scoped {serviceType}: no scope is open.");
                    }

                    instance = scope.GetOrAdd(registration, () => Create(registration, context, scope, path));
                }
                else
                {
                    instance = Create(registration, context, scope, path);
                    if (_rules.TrackingDisposableTransients && instance is IDisposable disposable)
                    {
                        (scope ?? _singletons).Track(disposable);
                    }
                }
            }
            finally
            {
                path.RemoveAt(path.Count - 1);
            }

            foreach (var initializer in initializers)
            {
                if (initializer.Target.IsInstanceOfType(instance))
                {
                    initializer.Initialize(instance, context);
                }
            }

            return instance;
        }

        /// <summary>
        /// Calls the delegate, or the implementation's single public constructor with each
        /// parameter resolved: IResolverContext is the resolving context, a parameter type named
        /// by the registration's Made rules is resolved under that key, any other unkeyed.
        /// </summary>
        private object Create(Registration registration, IResolverContext context, InstanceStore scope, List<Registration> path)
        {
            if (registration.Creator is not null)
            {
                return registration.Creator();
            }

            var constructors = registration.ImplementationType.GetConstructors();
            if (constructors.Length != 1)
            {
                throw new ContainerException($"Unable to select the constructor of {registration.ImplementationType}: it has {constructors.Length} public constructors, one is needed.");
            }

            var parameters = constructors[0].GetParameters();
            var arguments = new object[parameters.Length];
            for (var i = 0; i < parameters.Length; i++)
            {
                var parameterType = parameters[i].ParameterType;
                if (parameterType == typeof(IResolverContext))
                {
                    arguments[i] = context;
                    continue;
                }

                object key = null;
                registration.Made?.Parameters?.TryGetServiceKey(parameterType, out key);
                arguments[i] = Resolve(parameterType, key, context, scope, path);
            }

            return constructors[0].Invoke(BindingFlags.DoNotWrapExceptions, null, arguments, null);
        }

        private sealed class Registration
        {
            public Type ServiceType { get; }
            public object ServiceKey { get; }
            public IReuse Reuse { get; }
            public Type ImplementationType { get; }
            public Func<object> Creator { get; }
            public Made Made { get; }

            public Registration(Type serviceType, object serviceKey, IReuse reuse, Type implementationType, Func<object> creator, Made made)
            {
                ServiceType = serviceType;
                ServiceKey = serviceKey;
                Reuse = reuse ?? DryIoc.Reuse.Transient;
                ImplementationType = implementationType;
                Creator = creator;
                Made = made;
            }
        }

        /// <summary>
        /// The instances a container or scope keeps, and the disposables it owns.
        /// </summary>
        private sealed class InstanceStore : IDisposable
        {
            private readonly Dictionary<Registration, object> _instances = new();
            private readonly List<IDisposable> _disposables = new();
            private bool _disposed;

            public object GetOrAdd(Registration registration, Func<object> create)
            {
                // The registration is the lock, so two threads never make the same instance while
                // different services are still made side by side.
                lock (registration)
                {
                    lock (_instances)
                    {
                        ThrowIfDisposed();
                        if (_instances.TryGetValue(registration, out var existing))
                        {
                            return existing;
                        }
                    }

                    var instance = create();
                    lock (_instances)
                    {
                        _instances[registration] = instance;
                        if (instance is IDisposable disposable)
                        {
                            _disposables.Add(disposable);
                        }
                    }

                    return instance;
                }
            }

            public void Track(IDisposable disposable)
            {
                lock (_instances)
                {
                    ThrowIfDisposed();
                    _disposables.Add(disposable);
                }
            }

            public void ThrowIfDisposed()
            {
                if (_disposed)
                {
                    throw new ContainerException("The container or scope is disposed.");
                }
            }

            public void Dispose()
            {
                IDisposable[] disposables;
                lock (_instances)
                {
                    if (_disposed)
                    {
                        return;
                    }

                    _disposed = true;
                    disposables = _disposables.ToArray();
                    _disposables.Clear();
                    _instances.Clear();
                }

                for (var i = disposables.Length - 1; i >= 0; i--)
                {
                    disposables[i].Dispose();
                }
            }
        }

        /// <summary>
        /// A scope opened on the container: same registrations, its own scoped instances.
        /// </summary>
        private sealed class Scope : IResolverContext
        {
            private readonly Container _container;
            private readonly InstanceStore _store = new InstanceStore();

            public Scope(Container container)
            {
                _container = container;
            }

            public object Resolve(Type serviceType, object serviceKey)
            {
                _store.ThrowIfDisposed();
                return _container.Resolve(serviceType, serviceKey, this, _store);
            }

            public object Resolve(Type serviceType, IfUnresolved ifUnresolved)
            {
                return Resolve(serviceType, (object)null);
            }

            public object Resolve(Type serviceType, object serviceKey, IfUnresolved ifUnresolved, Type requiredServiceType, object[] args)
            {
                CheckNoArgs(args);
                return Resolve(requiredServiceType ?? serviceType, serviceKey);
            }

            public IResolverContext OpenScope()
            {
                return _container.OpenScope();
            }

            public void Dispose()
            {
                _store.Dispose();
            }
        }
    }
}
