/*
 * Extension helpers that change views on the UI thread by handing each change to
 * Application.CurrentActivity.RunOnUiThread, plus a reader for amounts typed into an EditTextEx.
 * The null checks on the view run inside the dispatched action, so a call from a background thread
 * returns before the change is applied, and changes queued from one thread run in the order they
 * were queued. Only SetText(TextView) and SetEnabled test for a missing current activity; the
 * others dereference it directly. Several overloads share a name, and C# binds each call to the
 * one whose parameter type matches the variable most closely.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Runtime;
using Android.Text;
using Android.Text.Method;
using Android.Views;
using Android.Widget;
using BelteZo.Base.Services.Helpers;
using BelteZo.Droid.Controls;
using Java.Lang;

namespace BelteZo.Droid.Helpers
{
    public static class UIHelpers
    {
        public static void SetText(this TextView textView, string text)
        {
            // Without a current activity the call does nothing. Most other helpers here skip this
            // check and throw when none exists.
            if (Application.CurrentActivity == null)
                return;

            Application.CurrentActivity.RunOnUiThread(() =>
            {
                if (textView == null)
                    return;

                // Blank text is passed as is. Other text is parsed as HTML, so markup is removed
                // and entities are decoded before it is set.
                text = string.IsNullOrWhiteSpace(text) ? text : SdkVersionHelpers.RunningAboveApi24() ? Html.FromHtml(text, FromHtmlOptions.ModeCompact).ToString() : Html.FromHtml(text).ToString();
                // Assigning plain Text replaces any spans set earlier through SetTextFormatted.
                textView.Text = text;
            });
        }

        /// <summary>
        /// Unlike SetText, the hint is set as given without HTML parsing, and a missing current
        /// activity throws here.
        /// </summary>
        public static void SetHint(this EditText editText, string text)
        {
            Application.CurrentActivity.RunOnUiThread(() =>
            {
                if (editText != null)
                    editText.Hint = text;
            });
        }
        
        /// <summary>
        /// Keeps the spans of the sequence, which is how HighlightFilterResults shows its bold
        /// matches.
        /// </summary>
        public static void SetTextFormatted(this TextView textView, ICharSequence text)
        {
            Application.CurrentActivity.RunOnUiThread(() =>
            {
                if (textView != null)
                    textView.TextFormatted = text;
            });           
        }
        
        /// <summary>
        /// Meant for sequences built by SpannableHelpers.GetLinkFormatted. LinkMovementMethod makes
        /// their click spans react to taps, and the transparent highlight color hides the tint
        /// shown while a link is pressed.
        /// </summary>
        public static void SetLinkFormatted(this TextView textView, ICharSequence text)
        {
            Application.CurrentActivity.RunOnUiThread(() =>
            {
                if (textView != null)
                {
                    textView.SetHighlightColor(Color.Transparent);
                    textView.Clickable = true;
                    
                    textView.MovementMethod = new LinkMovementMethod();
                    textView.TextFormatted = text;
                }
            });
        }

        public static void SetTextFormatted(this ButtonWithSpinner buttonWithSpinner, ICharSequence textFormatted)
        {
            Application.CurrentActivity.RunOnUiThread(() =>
            {
                if (buttonWithSpinner != null)
                    buttonWithSpinner.TextFormatted = textFormatted;
            });
        }

        /// <summary>
        /// Overload resolution picks SetText(ButtonWithSpinner, string), which assigns Text
        /// directly without HTML parsing, from inside this already-dispatched action.
        /// </summary>
        public static void ClearText(this ButtonWithSpinner buttonWithSpinner)
        {
            Application.CurrentActivity.RunOnUiThread(() => 
            {
                // SetText goes through the TextView overload, which queues a second UI-thread hop.
                SetText(buttonWithSpinner, string.Empty);
            });
        }

        /// <summary>
        /// The inner SetText checks for a current activity and dispatches again, and an empty
        /// string skips the HTML parsing.
        /// </summary>
        public static void ClearText(this TextView textView)
        {
            Application.CurrentActivity.RunOnUiThread(() => 
            {
                SetText(textView, string.Empty);
            });
        }

        /// <summary>
        /// A variable typed as Button binds here rather than to the TextView overload, so its text
        /// is not parsed as HTML.
        /// </summary>
        public static void SetText(this Button button, string text)
        {
            Application.CurrentActivity.RunOnUiThread(() =>
            {
                if (button != null)
                    button.Text = text;
            });
        }
        
        /// <summary>
        /// A null enabled disables the view, because GetValueOrDefault gives false.
        /// </summary>
        public static void SetEnabled(this View view, bool? enabled)
        {
            if (Application.CurrentActivity == null)
                return;

            Application.CurrentActivity.RunOnUiThread(() =>
            {
                if (view != null)
                    view.Enabled = enabled.GetValueOrDefault();
            });
        }

        /// <summary>
        /// Example: isVisible false with the default flag gives Gone, which frees the layout space.
        /// Passing true for setToInvisibleInsteadOfGone gives Invisible, which keeps that space.
        /// </summary>
        public static void SetVisible(this View view, bool isVisible = true, bool setToInvisibleInsteadOfGone = false)
        {
            // Only the dispatch is guarded. An exception thrown inside the queued action is not
            // caught here.
            try
            {
                Application.CurrentActivity.RunOnUiThread(() =>
                {
                    if (view == null)
                        return;

                    var visibility = ViewStates.Visible;
                    if (!isVisible)
                        visibility = setToInvisibleInsteadOfGone ? ViewStates.Invisible : ViewStates.Gone;

                    // Assigns only when the value changes, to avoid needless layout passes.
                    if (view.Visibility != visibility)
                        view.Visibility = visibility;                   
                });
            }
            catch
            {
                // ignored
            }
        }

        public static void SetText(this ButtonWithSpinner buttonWithSpinner, string text)
        {
            Application.CurrentActivity.RunOnUiThread(() =>
            {
                if (buttonWithSpinner != null)
                    buttonWithSpinner.Text = text;
            });
        }

        /// <summary>
        /// UnbindClick removes only the same delegate instance, so callers must keep the handler
        /// they bound; a new lambda with the same body will not match.
        /// </summary>
        public static void BindClick(this View view, EventHandler handler)
        {
            Application.CurrentActivity.RunOnUiThread(() =>
            {
                if (view == null || handler == null)
                    return;

                view.Clickable = true;
                // Removing first keeps a repeated bind from attaching the same handler twice.
                view.Click -= handler;
                view.Click += handler;
            });
        }
        
        public static void UnbindClick(this View view, EventHandler handler)
        {
            Application.CurrentActivity.RunOnUiThread(() =>
            {
                if (view == null || handler == null)
                    return;

                view.Click -= handler;
            });
        }
        
        /// <summary>
        /// Example: an EditText with two filters and one new filter ends up with three, and the new
        /// one sits at index 2.
        /// </summary>
        public static void AddFilters(this EditText editText, params IInputFilter[] filtersToAdd)
        {
            Application.CurrentActivity.RunOnUiThread(() =>
            {
                if (editText == null || filtersToAdd == null || !filtersToAdd.Any())
                    return;
                
                var currentFilters = editText.GetFilters();
                // New filters are added after the existing ones, so existing filters run first.
                if (currentFilters == null || !currentFilters.Any())
                    editText.SetFilters(filtersToAdd);
                else
                {
                    var currentLength = currentFilters?.Length ?? 0;
                    var newLength = filtersToAdd?.Length ?? 0;
                    var newFilters = new IInputFilter[currentLength + newLength];
                    
                    currentFilters.CopyTo(newFilters, 0);
                    filtersToAdd.CopyTo(newFilters, currentLength);
                    
                    editText.SetFilters(newFilters);
                }
            });
        }
        
        /// <summary>
        /// Clearing with an empty array also drops any length limit set through android:maxLength,
        /// since that limit is applied as an input filter.
        /// </summary>
        public static void RemoveInputFilters(this EditText editText)
        {
            Application.CurrentActivity.RunOnUiThread(() =>
            {
                editText?.SetFilters(new IInputFilter[0]);
            });
        }
        
        /// <summary>
        /// Reads Text on the calling thread with no dispatch, unlike the setters above, so it does
        /// not wait for SetText calls that are still queued.
        /// </summary>
        public static decimal GetAmount(this EditTextEx editText)
        {
            var amountString = editText?.Text ?? string.Empty;
            // Parses using the current culture; text that cannot be parsed, or a null view, gives
            // zero.
            if (decimal.TryParse(amountString, out var amount))
            {
                return amount;
            }

            return decimal.Zero;
        }
    }
}
