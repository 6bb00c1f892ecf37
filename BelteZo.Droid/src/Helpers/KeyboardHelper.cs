/*
 * Shows or hides the on-screen keyboard for the current activity. Showing focuses the given view
 * and switches the window to a visible, resizing soft-input mode. Hiding dismisses the keyboard
 * for the focused view, switches the window to a no-adjust mode and clears focus.
 */
using Android.App;
using Android.Content;
using Android.Views;
using Android.Views.InputMethods;

namespace BelteZo.Droid.Helpers
{
    public static class KeyboardHelper
    {
        const SoftInput SoftInputModeKeyboardVisible = SoftInput.StateVisible | SoftInput.AdjustResize;
        const SoftInput SoftInputModeKeyboardHidden = SoftInput.AdjustNothing;

        public static void ShowSoftKeyboard(View view)
        {
            if (view is null)
            {
                return;
            }

            view.RequestFocus();

            Application.CurrentActivity?.Window?.SetSoftInputMode(SoftInputModeKeyboardVisible);
        }

        public static void HideSoftKeyboard()
        {
            Activity activity = Application.CurrentActivity;
            if (activity is null)
            {
                return;
            }

            View focusedView = activity?.CurrentFocus;
            if (focusedView is null)
            {
                return;
            }

            // Hiding needs the focused view's window token, which is why a missing focus ends the
            // method early.
            if (activity.GetSystemService(Context.InputMethodService) is InputMethodManager manager)
            {
                manager.HideSoftInputFromWindow(focusedView.WindowToken, 0);
            }

            activity.Window?.SetSoftInputMode(SoftInputModeKeyboardHidden);
            focusedView.ClearFocus();
        }
    }
}
