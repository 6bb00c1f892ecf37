using DryIoc;
using BelteZo.Models.Attributes;

namespace BelteZo.Base.Bootstrap
{
    /// <summary>
    /// ContainerScope.
    /// </summary>
    [Preserve(AllMembers = true)]
    public class ContainerScope : IContainerScope
    {
        /// <summary>
        /// Gets the context.
        /// </summary>
        /// <value>
        /// The context.
        /// </value>
        public IResolverContext? Context { get; private set; }

        internal ContainerScope(IResolverContext context)
        {
            Context = context;
        }

        public TService Resolve<TService>()
        {
            // Throws when TService is not registered, instead of returning null. Context is null
            // after Dispose, so calling this then throws.
            return (TService)Context!.Resolve(typeof(TService), ifUnresolved: IfUnresolved.Throw);
        }

        public TService Resolve<TService>(object key)
        {
            // Resolves the registration made under this exact service key within the scope. It
            // throws if none exists.
            return (TService)Context!.Resolve(typeof(TService), serviceKey: key, ifUnresolved: IfUnresolved.Throw, requiredServiceType: null, args: null);
        }

        /// <summary>
        /// Performs application-defined tasks associated with freeing, releasing, or resetting unmanaged resources.
        /// </summary>
        public void Dispose()
        {
            // Disposing the scope disposes the scoped instances it owns, along with tracked
            // transients.
            Context?.Dispose();
            Context = null;
        }
    }
}
