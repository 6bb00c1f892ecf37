/*
 * An EditText that always uses the Done IME action, shows the soft keyboard on request once it has
 * both window focus and input focus, and reports the end of input to an IKeyPreImeListener.
 * FocusAndShowKeyboard sets a pending flag that TryShowKeyboard uses, either at once or later from
 * OnWindowFocusChanged when the window gains focus. Releasing Back and the Go, Send, Done and Next
 * editor actions all hide the keyboard through KeyboardHelper and then call the listener's
 * OnInputFinished.
 */
using System;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using BelteZo.Droid.Helpers;

namespace BelteZo.Droid.Controls
{
    public class AutoFocusEditText : EditText
    {
        /// <summary>
        /// Set by FocusAndShowKeyboard and cleared by TryShowKeyboard once the window has focus, so
        /// a keyboard request made before the window is focused is replayed on the next window
        /// focus change.
        /// </summary>
        private bool _showKeyboardDelayed;
        private IKeyPreImeListener _keyPreImeListener;

        // required constructor for Mono for Android
        protected AutoFocusEditText(IntPtr javaReference, JniHandleOwnership transfer)
            : base(javaReference, transfer)
        {
            ImeOptions = ImeAction.Done;
        }

        public AutoFocusEditText(Context context)
            : base(context)
        {
            ImeOptions = ImeAction.Done;
        }

        public AutoFocusEditText(Context context, IAttributeSet attrs)
            : base(context, attrs)
        {
            ImeOptions = ImeAction.Done;
        }

        public AutoFocusEditText(Context context, IAttributeSet attrs, int defStyleAttr)
            : base(context, attrs, defStyleAttr)
        {
            ImeOptions = ImeAction.Done;
        }

        public AutoFocusEditText(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes)
            : base(context, attrs, defStyleAttr, defStyleRes)
        {
            ImeOptions = ImeAction.Done;
        }

        /// <summary>
        /// Disposing drops the listener reference, so the view no longer holds it.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                SetKeyPreImeListener(null);
            }

            base.Dispose(disposing);
        }

        public override void OnWindowFocusChanged(bool hasWindowFocus)
        {
            base.OnWindowFocusChanged(hasWindowFocus);
            TryShowKeyboard();
        }

        public void FocusAndShowKeyboard()
        {
            // The flag must be set before TryShowKeyboard runs; if the window is not focused yet,
            // the request stays pending for OnWindowFocusChanged.
            _showKeyboardDelayed = true;
            base.RequestFocus();
            TryShowKeyboard();
        }

        /// <summary>
        /// Unlike FocusAndShowKeyboard, this shows the keyboard only if focus was granted right
        /// now, without waiting for window focus and without a pending flag.
        /// </summary>
        public void ForceFocusAndShowKeyboard()
        {
            // Force request focus to this EditText
            base.RequestFocus();
            ImeOptions = ImeAction.Done;

            if (IsFocused)
            {
                // Posting runs ShowSoftInput on a later pass of the UI message queue rather than
                // inside the current call.
                base.Post(() =>
                {
                    var inputMethodManager = base.Context?.GetSystemService(Context.InputMethodService) as InputMethodManager;
                    if (inputMethodManager != null)
                        inputMethodManager.ShowSoftInput(this, ShowFlags.Implicit);
                });
            }
        }

        private void TryShowKeyboard()
        {
            ImeOptions = ImeAction.Done;

            // Without window focus nothing happens and the flag stays set, so the request is
            // retried on the next window focus change.
            if (HasWindowFocus && _showKeyboardDelayed)
            {
                if (IsFocused)
                {
                    base.Post(() =>
                    {
                        var inputMethodManager = base.Context?.GetSystemService(Context.InputMethodService) as InputMethodManager;
                        if (inputMethodManager != null)
                            inputMethodManager.ShowSoftInput(this, ShowFlags.Implicit);
                    });
                }

                // Cleared even when the view did not get input focus, so a pending request is used
                // at most once.
                _showKeyboardDelayed = false;
            }
        }

        public void SetKeyPreImeListener(IKeyPreImeListener listener)
        {
            _keyPreImeListener = listener;
        }

        public override bool OnKeyPreIme([GeneratedEnum] Keycode keyCode, KeyEvent e)
        {
            // Only the release of Back while focused is consumed; returning true stops further
            // handling of that key, and every other key returns false.
            if (IsFocused && e.Action == KeyEventActions.Up && keyCode == Keycode.Back)
            {
                KeyboardHelper.HideSoftKeyboard();
                _keyPreImeListener?.OnInputFinished();

                return true;
            }

            return false;
        }

        public override void OnEditorAction([GeneratedEnum] ImeAction actionCode)
        {
            switch (actionCode)
            {
                case ImeAction.Go:
                case ImeAction.Send:
                case ImeAction.Done:
                case ImeAction.Next:
                    // These four actions end input without calling the base handler; any other
                    // action goes to the base.
                    KeyboardHelper.HideSoftKeyboard();
                    _keyPreImeListener?.OnInputFinished();
                    break;
                default:
                    base.OnEditorAction(actionCode);
                    break;
            }
        }
    }
}
