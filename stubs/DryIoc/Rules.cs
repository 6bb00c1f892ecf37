// Stand-in for DryIoc (the IoC container library): the container rules BelteZo.Base.Bootstrap.Container sets.
namespace DryIoc
{
    /// <summary>
    /// Container rules. Immutable: each With/Without call returns a changed copy.
    /// </summary>
    public sealed class Rules
    {
        public static readonly Rules Default = new Rules(false);

        /// <summary>
        /// When set, a transient that implements IDisposable is disposed together with the scope
        /// (or container) that resolved it.
        /// </summary>
        public bool TrackingDisposableTransients { get; }

        private Rules(bool trackingDisposableTransients)
        {
            TrackingDisposableTransients = trackingDisposableTransients;
        }

        public Rules WithTrackingDisposableTransients()
        {
            return new Rules(true);
        }

        /// <summary>
        /// This container builds instances by reflection and compiles no expressions, so there is
        /// no fast expression compiler to turn off: the rules stay as they are.
        /// </summary>
        public Rules WithoutFastExpressionCompiler()
        {
            return this;
        }
    }
}
