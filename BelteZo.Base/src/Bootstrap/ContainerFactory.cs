/*
 * Asynchronous keyed factories that resolve TService from a DryIoc context. A caller passes up to
 * three arguments, GetKeyAsync turns them and the token into a service key, and the context then
 * resolves the TService registered under that key. Container registers these types as
 * IFactory<TService> and assigns KeyResolver from an initializer that runs after construction, so
 * KeyResolver is null until that initializer has run. The two- and three-argument variants reuse
 * every GetAsync overload of the one-argument base and add only their own KeyResolver shape.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using DryIoc;
using BelteZo.Base.Services.Factories;
using BelteZo.Models.Attributes;

namespace BelteZo.Base.Bootstrap
{
    [Preserve(AllMembers = true)]
    internal class ContainerFactory<TService, T> : IFactory<TService>
    {
        /// <summary>
        /// Gets the resolver.
        /// </summary>
        /// <value>
        /// The resolver.
        /// </value>
        protected IResolverContext? Resolver { get; private set; }

        /// <summary>
        /// Gets the key resolver.
        /// </summary>
        /// <value>
        /// The key resolver.
        /// </value>
        internal global::System.Func<T, CancellationToken, global::System.Threading.Tasks.Task<object>>? KeyResolver { get; set; }

        /// <summary>
        /// DryIoc passes in its resolver context when it builds this factory for an
        /// IFactory&lt;TService&gt; registration.
        /// </summary>
        public ContainerFactory(IResolverContext resolver)
        {
            Resolver = resolver;
        }

        public async Task<TService> GetAsync(CancellationToken cancellationToken)
        {
            // Parameters not supplied are padded with default(T). The key resolver receives only as
            // many of the three slots as it takes parameters.
            var key = await this.GetKeyAsync(default(T), default(T), default(T), cancellationToken).ConfigureAwait(false);
            // The check runs after the key is awaited, so a token cancelled during key lookup
            // stops the call before any service is resolved.
            cancellationToken.ThrowIfCancellationRequested();

            // After Dispose the resolver is null, so this returns default(TService), which is null
            // for reference types, instead of throwing.
            return Resolver is not null ? (TService)Resolver.Resolve(typeof(TService), key) : default(TService)!;
        }

        public async Task<TService> GetAsync<TParam>(TParam param, CancellationToken cancellationToken)
        {
            var key = await this.GetKeyAsync(param, default(T), default(T), cancellationToken).ConfigureAwait(false);
            cancellationToken.ThrowIfCancellationRequested();

            return Resolver is not null ? (TService)Resolver.Resolve(typeof(TService), key) : default(TService)!;
        }

        public async Task<TService> GetAsync<TParam1, TParam2>(TParam1 param1, TParam2 param2, CancellationToken cancellationToken)
        {
            var key = await this.GetKeyAsync(param1, param2, default(T), cancellationToken).ConfigureAwait(false);
            cancellationToken.ThrowIfCancellationRequested();

            return Resolver is not null ? (TService)Resolver.Resolve(typeof(TService), key) : default(TService)!;
        }

        public async Task<TService> GetAsync<TParam1, TParam2, TParam3>(TParam1 param1, TParam2 param2, TParam3 param3, CancellationToken cancellationToken)
        {
            // All three slots carry caller arguments here, so none is padded.
            var key = await this.GetKeyAsync(param1, param2, param3, cancellationToken).ConfigureAwait(false);
            cancellationToken.ThrowIfCancellationRequested();

            return Resolver is not null ? (TService)Resolver.Resolve(typeof(TService), key) : default(TService)!;
        }

        /// <summary>
        /// Any exception from disposing the context is swallowed so that both fields are still
        /// cleared; after this, every GetAsync returns default.
        /// </summary>
        public void Dispose()
        {
            try
            {
                Resolver?.Dispose();
            }
            catch
            {
            }

            Resolver = null;
            KeyResolver = null;
        }
    }

    /// <summary>
    /// This class declares its own KeyResolver, which hides the base property; code typed as this
    /// class, such as the registration initializer, reads and writes this one rather than the base
    /// one.
    /// </summary>
    [Preserve(AllMembers = true)]
    internal class ContainerFactory<TService, T1, T2> : ContainerFactory<TService, T1>
    {
        /// <summary>
        /// Gets the key resolver.
        /// </summary>
        /// <value>
        /// The key resolver.
        /// </value>
        internal Func<T1, T2, CancellationToken, Task<object>>? KeyResolver { get; set; }

        public ContainerFactory(IResolverContext resolver)
            : base(resolver)
        {
        }
    }

    /// <summary>
    /// As with the two-argument variant, this KeyResolver hides the base property of the same name.
    /// </summary>
    [Preserve(AllMembers = true)]
    internal class ContainerFactory<TService, T1, T2, T3> : ContainerFactory<TService, T1>
    {
        /// <summary>
        /// Gets the key resolver.
        /// </summary>
        /// <value>
        /// The key resolver.
        /// </value>
        internal Func<T1, T2, T3, CancellationToken, Task<object>>? KeyResolver { get; set; }

        public ContainerFactory(IResolverContext resolver)
            : base(resolver)
        {
        }
    }
}
