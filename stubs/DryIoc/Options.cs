// Stand-in for DryIoc (the IoC container library): reuse kinds, registration and resolution options.
using System;

namespace DryIoc
{
    /// <summary>
    /// How long a resolved instance is kept.
    /// </summary>
    public interface IReuse
    {
    }

    public static class Reuse
    {
        /// <summary>One instance for the container, created on first resolve.</summary>
        public static readonly IReuse Singleton = new ReuseKind("Singleton");

        /// <summary>A new instance on every resolve.</summary>
        public static readonly IReuse Transient = new ReuseKind("Transient");

        /// <summary>One instance per open scope, disposed with the scope.</summary>
        public static readonly IReuse Scoped = new ReuseKind("Scoped");

        private sealed class ReuseKind : IReuse
        {
            private readonly string _name;

            public ReuseKind(string name)
            {
                _name = name;
            }

            public override string ToString() => _name;
        }
    }

    /// <summary>
    /// What a registration does when the service type and key are registered already.
    /// </summary>
    public enum IfAlreadyRegistered
    {
        /// <summary>The earlier registration stays; the new one is ignored.</summary>
        Keep,

        /// <summary>The new registration takes the place of the earlier one.</summary>
        Replace
    }

    /// <summary>
    /// What a resolve does when the service is not registered.
    /// </summary>
    public enum IfUnresolved
    {
        Throw
    }

    /// <summary>
    /// Rules that pick the service key for constructor parameters by their type.
    /// </summary>
    public sealed class Parameters
    {
        public static readonly Parameters Of = new Parameters(null, null, null);

        private readonly Parameters _previous;
        private readonly Type _parameterType;
        private readonly object _serviceKey;

        private Parameters(Parameters previous, Type parameterType, object serviceKey)
        {
            _previous = previous;
            _parameterType = parameterType;
            _serviceKey = serviceKey;
        }

        /// <summary>
        /// A constructor parameter of exactly this type is resolved under the given service key.
        /// A later rule for the same type wins over an earlier one.
        /// </summary>
        public Parameters Type(Type parameterType, object serviceKey)
        {
            return new Parameters(this, parameterType, serviceKey);
        }

        internal bool TryGetServiceKey(Type parameterType, out object serviceKey)
        {
            for (var rule = this; rule is not null && rule._parameterType is not null; rule = rule._previous)
            {
                if (rule._parameterType == parameterType)
                {
                    serviceKey = rule._serviceKey;
                    return true;
                }
            }

            serviceKey = null;
            return false;
        }
    }

    /// <summary>
    /// How a registered implementation is made: here, the parameter rules of its constructor.
    /// </summary>
    public sealed class Made
    {
        internal Parameters Parameters { get; }

        private Made(Parameters parameters)
        {
            Parameters = parameters;
        }

        public static Made Of(Parameters parameters)
        {
            return new Made(parameters);
        }
    }

    public class ContainerException : InvalidOperationException
    {
        public ContainerException(string message) : base(message)
        {
        }
    }
}
