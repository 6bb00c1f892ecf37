using System.Collections.Generic;
using BelteZo.Base.Modules;

namespace BelteZo.Base.Bootstrap
{
    /// <summary>
    /// Base class for the module boostrapper
    /// </summary>
    /// <seealso cref="BelteZo.Base.Bootstrap.IModuleBootstrapper" />
    public abstract class ModuleBootstrapperBase : IModuleBootstrapper
    {
        /// <summary>
        /// Gets the modules.
        /// </summary>
        public abstract IEnumerable<IModule> GetModules();

        /// <summary>
        /// Run the Bootstrapper
        /// </summary>
        /// <param name="container">The container.</param>
        public virtual void Bootstrap(IContainer container)
        {
            // Services are registered before modules, so a module's RegisterIfNeeded calls see the
            // app's own registrations and keep them.
            RegisterServices(container);

            RegisterModules(container);
        }

        public virtual void RegisterServices(IContainer container)
        {
            // Override in derived class
        }

        /// <summary>
        /// Registers the modules.
        /// </summary>
        /// <param name="container">ioc container.</param>
        protected virtual void RegisterModules(IContainer container)
        {
            // Returning null from GetModules is allowed and means no modules. An empty sequence
            // works the same way.
            var modules = GetModules();
            if (modules is null)
            {
                return;
            }

            foreach (var module in modules)
            {
                // Modules register in enumeration order. With the Replace variants, a later
                // module's registration overrides an earlier one's for the same type and key.
                module.Register(container);
            }
        }
    }
}
