/*
 * Clickable text span that runs the supplied action when tapped; with a null action, taps do
 * nothing.
 */
using Android.Text.Style;
using Android.Views;

namespace BelteZo.Droid.Helpers;

public class ClickableSpanEx : ClickableSpan
{
    private readonly System.Action _clickDelegate;

    public ClickableSpanEx(System.Action clickDelegate)
    {
        _clickDelegate = clickDelegate;
    }

    public override void OnClick(View widget)
    {
        _clickDelegate?.Invoke();
    }
}
