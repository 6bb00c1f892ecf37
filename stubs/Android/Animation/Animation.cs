// Stand-in for the Android platform (Android.Animation, Android.Views.Animations, Android.Transitions): animations end at once.
using Android.Runtime;
using Android.Views;

namespace Android.Animation
{
    [Register("android/animation/TimeInterpolator", "", "Android.Animation.ITimeInterpolatorInvoker")]
    public interface ITimeInterpolator : IJavaObject
    {
        float GetInterpolation(float input);
    }

    [Register("android/animation/Animator", DoNotGenerateAcw = true)]
    public abstract class Animator : Java.Lang.Object
    {
        readonly List<IAnimatorListener> _listeners = new List<IAnimatorListener>();

        public virtual long Duration { get; set; }
        public bool IsRunning { get; private set; }
        public virtual Animator SetDuration(long duration) { Duration = duration; return this; }
        public virtual void SetInterpolator(ITimeInterpolator value) { }
        public void AddListener(IAnimatorListener listener) => _listeners.Add(listener);
        public void RemoveListener(IAnimatorListener listener) => _listeners.Remove(listener);
        public void RemoveAllListeners() => _listeners.Clear();
        protected virtual void Apply() { }

        /// <summary>Runs to its end at once: start listeners, end values, end listeners.</summary>
        public virtual void Start()
        {
            IsRunning = true;
            foreach (var l in _listeners.ToList()) l.OnAnimationStart(this);
            AnimationStart?.Invoke(this, EventArgs.Empty);
            Apply();
            IsRunning = false;
            foreach (var l in _listeners.ToList()) l.OnAnimationEnd(this);
            AnimationEnd?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Cancel listeners are called even though no animation here is ever running, and no end
        /// call follows, unlike Android, which follows onAnimationCancel with onAnimationEnd for a
        /// started animation.
        /// </summary>
        public virtual void Cancel()
        {
            foreach (var l in _listeners.ToList()) l.OnAnimationCancel(this);
        }

        public virtual void End() { }

        public event EventHandler AnimationStart;
        public event EventHandler AnimationEnd;

        [Register("android/animation/Animator$AnimatorListener", "", "Android.Animation.Animator/IAnimatorListenerInvoker")]
        public interface IAnimatorListener : IJavaObject
        {
            void OnAnimationCancel(Animator animation);
            void OnAnimationEnd(Animator animation);
            void OnAnimationRepeat(Animator animation);
            void OnAnimationStart(Animator animation);
        }
    }

    [Register("android/animation/AnimatorListenerAdapter", DoNotGenerateAcw = true)]
    public abstract class AnimatorListenerAdapter : Java.Lang.Object, Animator.IAnimatorListener
    {
        public virtual void OnAnimationCancel(Animator animation) { }
        public virtual void OnAnimationEnd(Animator animation) { }
        public virtual void OnAnimationRepeat(Animator animation) { }
        public virtual void OnAnimationStart(Animator animation) { }
    }

    [Register("android/animation/LayoutTransition", DoNotGenerateAcw = true)]
    public class LayoutTransition : Java.Lang.Object
    {
        public void SetDuration(long duration) { }
    }

}

namespace Android.Views.Animations
{
    /// <summary>A view animation; it ends at once when started (listeners hear start and end).</summary>
    [Register("android/view/animation/Animation", DoNotGenerateAcw = true)]
    public abstract class Animation : Java.Lang.Object
    {
        IAnimationListener _listener;

        public long Duration { get; set; }
        public int RepeatCount { get; set; }
        public RepeatMode RepeatMode { get; set; }
        public IInterpolator Interpolator { get; set; }
        public void Cancel() { }
        public void Reset() { }
        public void Start() { }

        /// <summary>
        /// A RepeatCount of -1 (Android's INFINITE) gives a start and never an end. Any other count
        /// gives start and then end at once, with no repeat calls, while Android plays each repeat
        /// over the duration.
        /// </summary>
        internal void RunOn(View view)
        {
            _listener?.OnAnimationStart(this);
            AnimationStart?.Invoke(this, new AnimationStartEventArgs(this));
            if (RepeatCount != -1)
            {
                _listener?.OnAnimationEnd(this);
                AnimationEnd?.Invoke(this, new AnimationEndEventArgs(this));
            }
        }

        public event EventHandler<AnimationStartEventArgs> AnimationStart;
        public event EventHandler<AnimationEndEventArgs> AnimationEnd;

        [Register("android/view/animation/Animation$AnimationListener", "", "Android.Views.Animations.Animation/IAnimationListenerInvoker")]
        public interface IAnimationListener : IJavaObject
        {
            void OnAnimationEnd(Animation animation);
            void OnAnimationRepeat(Animation animation);
            void OnAnimationStart(Animation animation);
        }

        public class AnimationStartEventArgs : EventArgs
        {
            public AnimationStartEventArgs(Animation animation) { Animation = animation; }
            public Animation Animation { get; }
        }

        public class AnimationEndEventArgs : EventArgs
        {
            public AnimationEndEventArgs(Animation animation) { Animation = animation; }
            public Animation Animation { get; }
        }
    }

    public enum RepeatMode { Restart = 1, Reverse = 2 }

    [Register("android/view/animation/Interpolator", "", "Android.Views.Animations.IInterpolatorInvoker")]
    public interface IInterpolator : Android.Animation.ITimeInterpolator
    {
    }

    [Register("android/view/animation/AnimationUtils", DoNotGenerateAcw = true)]
    public static class AnimationUtils
    {
        /// <summary>
        /// Any resource id gives an alpha animation from 1 to 1 in this stub, unlike Android, which
        /// builds the animation that the resource describes.
        /// </summary>
        public static Animation LoadAnimation(Android.Content.Context context, int id)
        {
            Android.Content.Res.ResourceTable.For(context).NameOf(id, "anim");
            return new AlphaAnimation(1f, 1f);
        }
    }

    [Register("android/view/animation/AlphaAnimation", DoNotGenerateAcw = true)]
    public class AlphaAnimation : Animation
    {
        public AlphaAnimation(float fromAlpha, float toAlpha) { }
    }

    [Register("android/view/animation/TranslateAnimation", DoNotGenerateAcw = true)]
    public class TranslateAnimation : Animation
    {
        public TranslateAnimation(float fromXDelta, float toXDelta, float fromYDelta, float toYDelta) { }
    }

    [Register("android/view/animation/RotateAnimation", DoNotGenerateAcw = true)]
    public class RotateAnimation : Animation
    {
        public RotateAnimation(float fromDegrees, float toDegrees, Dimension pivotXType, float pivotXValue, Dimension pivotYType, float pivotYValue) { }
    }

    [Register("android/view/animation/ScaleAnimation", DoNotGenerateAcw = true)]
    public class ScaleAnimation : Animation
    {
        public ScaleAnimation(float fromX, float toX, float fromY, float toY) { }
    }

    public enum Dimension { Absolute = 0, RelativeToSelf = 1, RelativeToParent = 2 }

    [Register("android/view/animation/LinearInterpolator", DoNotGenerateAcw = true)]
    public class LinearInterpolator : Java.Lang.Object, IInterpolator
    {
        public float GetInterpolation(float input) => input;
    }

    [Register("android/view/animation/AccelerateDecelerateInterpolator", DoNotGenerateAcw = true)]
    public class AccelerateDecelerateInterpolator : Java.Lang.Object, IInterpolator
    {
        public float GetInterpolation(float input) => (float)(Math.Cos((input + 1) * Math.PI) / 2.0) + 0.5f;
    }

    [Register("android/view/animation/DecelerateInterpolator", DoNotGenerateAcw = true)]
    public class DecelerateInterpolator : Java.Lang.Object, IInterpolator
    {
        public DecelerateInterpolator() { }
        /// <summary>
        /// The factor is ignored here, so the curve is always that of factor 1. In Android a factor
        /// f gives 1 - (1 - input)^(2f).
        /// </summary>
        public DecelerateInterpolator(float factor) { }
        public float GetInterpolation(float input) => 1f - (1f - input) * (1f - input);
    }
}

namespace Android.Transitions
{
    [Register("android/transition/Transition", DoNotGenerateAcw = true)]
    public abstract class Transition : Java.Lang.Object
    {
        public virtual Transition SetDuration(long duration) => this;
    }

    [Register("android/transition/Fade", DoNotGenerateAcw = true)]
    public class Fade : Transition
    {
        public Fade() { }
    }

    [Register("android/transition/TransitionManager", DoNotGenerateAcw = true)]
    public static class TransitionManager
    {
        /// <summary>
        /// Does nothing in this stub, so layout changes show at once without a transition.
        /// </summary>
        public static void BeginDelayedTransition(ViewGroup sceneRoot) { }
        public static void BeginDelayedTransition(ViewGroup sceneRoot, Transition transition) { }
    }
}
