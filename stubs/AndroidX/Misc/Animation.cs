// Stand-in for the AndroidX DynamicAnimation and VectorDrawable libraries: animations have no frames here, so a spring ends at its final position at once.
using Android.Runtime;

namespace AndroidX.DynamicAnimation
{
    [Register("androidx/dynamicanimation/animation/FloatPropertyCompat", DoNotGenerateAcw = true)]
    public abstract class FloatPropertyCompat : Java.Lang.Object
    {
        public abstract float GetValue(Java.Lang.Object @object);
        public abstract void SetValue(Java.Lang.Object @object, float value);
    }

    [Register("androidx/dynamicanimation/animation/DynamicAnimation", DoNotGenerateAcw = true)]
    public abstract class DynamicAnimation : Java.Lang.Object
    {
        public static readonly ViewProperty TranslationY = new TranslationYProperty();

        [Register("androidx/dynamicanimation/animation/DynamicAnimation$ViewProperty", DoNotGenerateAcw = true)]
        public abstract class ViewProperty : FloatPropertyCompat
        {
        }

        sealed class TranslationYProperty : ViewProperty
        {
            public override float GetValue(Java.Lang.Object @object) => ((Android.Views.View)@object).TranslationY;
            public override void SetValue(Java.Lang.Object @object, float value) => ((Android.Views.View)@object).TranslationY = value;
        }
    }

    [Register("androidx/dynamicanimation/animation/SpringForce", DoNotGenerateAcw = true)]
    public sealed class SpringForce : Java.Lang.Object
    {
        internal SpringForce(float finalPosition) { FinalPosition = finalPosition; }

        internal float FinalPosition { get; }

        /// <summary>
        /// The stiffness and the damping ratio on the next line are ignored here, unlike AndroidX,
        /// which stores them and throws on a stiffness not above zero or a negative ratio.
        /// </summary>
        public SpringForce SetStiffness(float stiffness) => this;
        public SpringForce SetDampingRatio(float dampingRatio) => this;
    }

    /// <summary>Starting the spring puts the property at the spring's final position (the end of the animation).</summary>
    [Register("androidx/dynamicanimation/animation/SpringAnimation", DoNotGenerateAcw = true)]
    public sealed class SpringAnimation : DynamicAnimation
    {
        readonly Java.Lang.Object _object;
        readonly FloatPropertyCompat _property;

        public SpringAnimation(Java.Lang.Object @object, FloatPropertyCompat property, float finalPosition)
        {
            _object = @object;
            _property = property;
            Spring = new SpringForce(finalPosition);
        }

        public SpringForce Spring { get; }

        /// <summary>
        /// The velocity is ignored here, unlike AndroidX, where it starts the spring's motion.
        /// </summary>
        public SpringAnimation SetStartVelocity(float startVelocity) => this;

        public void Start() => _property.SetValue(_object, Spring.FinalPosition);
    }
}

namespace AndroidX.VectorDrawable.Graphics.Drawable
{
    [Register("androidx/vectordrawable/graphics/drawable/Animatable2Compat$AnimationCallback", DoNotGenerateAcw = true)]
    public abstract class Animatable2CompatAnimationCallback : Java.Lang.Object
    {
        public virtual void OnAnimationStart(Android.Graphics.Drawables.Drawable drawable) { }
        public virtual void OnAnimationEnd(Android.Graphics.Drawables.Drawable drawable) { }
    }
}
