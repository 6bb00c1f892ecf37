/*
 * A module adds its registrations through Register, which receives the IContainer to configure.
 */
using BelteZo.Base.Bootstrap;

namespace BelteZo.Base.Modules
{
    public interface IModule
    {
        void Register(IContainer container);
    }
}
