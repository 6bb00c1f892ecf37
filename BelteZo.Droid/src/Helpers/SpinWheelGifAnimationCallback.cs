/*
 * Animation callback for an animated drawable: when the animation ends it runs the base handling
 * first, then notifies the given tracking listener, skipping it when null.
 */
using AndroidX.VectorDrawable.Graphics.Drawable;
using BelteZo.Core.Modules.MoneyTransfer;

namespace BelteZo.Droid.Helpers;

public class SpinWheelGifAnimationCallBack : Animatable2CompatAnimationCallback
{
    private IGifEventTrackingManager _listener;

    public SpinWheelGifAnimationCallBack(IGifEventTrackingManager listener)
    {
        _listener = listener;
    }

    public override void OnAnimationEnd(Android.Graphics.Drawables.Drawable drawable)
    {
        base.OnAnimationEnd(drawable);
        _listener?.OnAnimationEnd();
    }
}
