/*
 * Wires modules into a container: Bootstrap receives the IContainer, and GetModules lists the
 * IModule instances involved.
 */
using System.Collections.Generic;
using BelteZo.Base.Modules;

namespace BelteZo.Base.Bootstrap
{
    public interface IModuleBootstrapper
    {
        void Bootstrap(IContainer container);
        IEnumerable<IModule> GetModules();
    }
}
