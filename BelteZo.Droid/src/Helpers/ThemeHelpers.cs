/*
 * Android window and theming helpers called on activities. They add shared-element transition
 * options to a launch bundle, color the status and navigation bars from color resources, and lay a
 * top-to-bottom gradient view behind the status bar, sized from the platform's status bar height
 * dimension. The bar-color calls do nothing when the activity is null or the device is not above
 * API 21, and the gradient is skipped below Lollipop. A password transformation method is also
 * defined whose text reports every character as an asterisk while keeping the source's length.
 */
using System.Collections;
using System.Collections.Generic;
using Android.App;
using Android.Content.Res;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Text;
using Android.Text.Method;
using Android.Views;
using Android.Widget;
using AndroidX.Core.App;
using AndroidX.Core.Content;
using Java.Lang;
using Resources = Android.Content.Res.Resources;
using Object = Java.Lang.Object;
using String = Java.Lang.String;

// ReSharper disable InconsistentNaming

namespace BelteZo.Droid.Helpers
{
    public static class ThemeHelpers
    {
        // ReSharper disable IdentifierTypo
        private const string StatusBarHeightResourceName = "status_bar_height";
        private const string NavigationBarHeightResourceName = "navigation_bar_height";
        /// <summary>
        /// The same type and package constants are used to look up both bar-height dimensions among
        /// the Android framework's resources.
        /// </summary>
        private const string StatusBarHeightResourceType = "dimen";
        private const string StatusBarHeightResourcePackage = "android";
        // ReSharper restore IdentifierTypo

        public static void AddTransitionElement(Activity activity, int transitionNameStringResId, View transitionElement, ref Bundle options)
        {
            if (transitionElement == null || transitionNameStringResId <= 0)
                return;
            // Any exception from the resource lookup or option creation is swallowed, so the
            // options bundle stays as it was when the failure happened.
            try
            {
                // Get the current shared element's transition name and if it's not there, move on.
                string transitionName = activity.Resources.GetString(transitionNameStringResId);
                if (string.IsNullOrWhiteSpace(transitionName))
                {
                    return;
                }

                // Create a new Scene Transition bundle of options then add it, ensuring that the bundle is not null
                // that means we can use multiple shared elements at once.
                var bundle = ActivityOptionsCompat.MakeSceneTransitionAnimation(activity, transitionElement, transitionName);
                if (options is null)
                {
                    options = bundle.ToBundle();
                }
                else
                {
                    options.PutAll(bundle.ToBundle());
                }
            }
            catch
            {
            }
        }

        public static void SetNavigationBarColor(this Activity activity, int colorResourceId)
        {
            if (activity is null)
            {
                return;
            }

            // The public overload turns the resource id into a Color and hands it to the private
            // overload, which applies it only above API 21.
            var color = ResourceHelpers.GetColor(activity, colorResourceId);
            SetNavigationBarColor(activity, color);
        }

        internal static Resources.Theme GetAppTheme()
        {
            // Returns the theme of the application context, not that of any activity.
            return Android.App.Application.Context.Theme;
        }

        private static void SetNavigationBarColor(Activity activity, Color color)
        {
            if (SdkVersionHelpers.RunningAboveApi21() && activity != null)
            {
                activity.Window?.SetNavigationBarColor(color);
            }
        }

        public static void SetStatusBarColor(this Activity activity, int colorResourceId)
        {
            if (activity is null)
            {
                return;
            }

            if (SdkVersionHelpers.RunningAboveApi21())
            {
                var color = ResourceHelpers.GetColor(activity, colorResourceId);

                if (activity != null)
                {
                    // The window must draw system bar backgrounds and the translucent flag must be
                    // cleared before SetStatusBarColor takes effect.
                    activity.Window?.AddFlags(WindowManagerFlags.DrawsSystemBarBackgrounds);
                }

                if (activity != null)
                {
                    activity.Window?.ClearFlags(WindowManagerFlags.TranslucentStatus);
                }

                if (activity != null)
                {
                    activity.Window?.SetStatusBarColor(color);
                }
            }
        }

        public static void SetQuavoZoMainGradient(this Activity activity, int startColorResourceId, int endColorResourceId)
        {
            if (activity is null || Build.VERSION.SdkInt < BuildVersionCodes.Lollipop || activity.Window is null)
            {
                return;
            }

            try
            {
                activity.Window.AddFlags(WindowManagerFlags.DrawsSystemBarBackgrounds);
                activity.Window.ClearFlags(WindowManagerFlags.TranslucentStatus);
                // LayoutNoLimits lets content extend under the status bar, and the bar itself is
                // made transparent so the gradient view added below shows through.
                activity.Window.AddFlags(WindowManagerFlags.LayoutNoLimits);

                activity.Window.SetStatusBarColor(Color.Transparent);
                var startColor = new Color(ContextCompat.GetColor(activity, startColorResourceId));
                var endColor = new Color(ContextCompat.GetColor(activity, endColorResourceId));

                // The gradient runs from the start color at the top to the end color at the
                // bottom.
                var gradient = new GradientDrawable(GradientDrawable.Orientation.TopBottom, new int[] { (int) startColor, (int) endColor, });

                var root = (FrameLayout) activity.Window.DecorView;
                var visibility = root.SystemUiVisibility;
                // Clearing LightStatusBar asks for light status bar icons over the gradient.
                visibility &= ~StatusBarVisibility.LightStatusBar;
                root.SystemUiVisibility = visibility;

                // The view is exactly one status bar tall and is shifted up by that same height
                // through a negative top margin.
                var view = new View(activity)
                {
                    LayoutParameters = new FrameLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent,
                        GetStatusBarHeight(activity))
                        {
                            TopMargin = -GetStatusBarHeight(activity), Gravity = GravityFlags.Top,
                        },
                    Background = gradient,
                };
                root.AddView(view);
                // On API levels up to M, the decor view gets LightStatusBar back after the
                // gradient view is added.
                if (Build.VERSION.SdkInt <= BuildVersionCodes.M)
                {
                    activity.Window.DecorView.SystemUiVisibility |= StatusBarVisibility.LightStatusBar;
                }
            }
            catch
            {
            }
        }

        private static int GetStatusBarHeight(Activity activity)
        {
            // Stays 0 when resources are missing or the framework has no status_bar_height
            // dimension, which makes the gradient view zero-height.
            var result = 0;

            if (activity.Resources is not null)
            {
                var resourceId = activity.Resources.GetIdentifier(StatusBarHeightResourceName, StatusBarHeightResourceType,
                    StatusBarHeightResourcePackage);
                if (resourceId > 0)
                {
                    result = activity.Resources.GetDimensionPixelSize(resourceId);
                }
            }

            return result;
        }

        public static int GetNavigationBarHeight(Activity activity)
        {
            if (activity is null)
            {
                return 0;
            }

            var resources = activity.Resources;
            // Looks up navigation_bar_height in the android package using the shared dimen type
            // constant.
            var resourceId = resources.GetIdentifier(NavigationBarHeightResourceName, StatusBarHeightResourceType,
                StatusBarHeightResourcePackage);

            return resources.GetDimensionPixelSize(resourceId);
        }
    }

    /// <summary>
    /// Set as a text view's transformation method so password text is shown through the asterisk
    /// sequence below instead of the base class's mask character.
    /// </summary>
    public class AsteriskPasswordTransformationMethod : PasswordTransformationMethod
    {
        public override ICharSequence GetTransformationFormatted(ICharSequence source, Android.Views.View view)
        {
            return new AsteriskPasswordTransformation(source, view);
        }
    }

    /// <summary>
    /// Presents the source text with every position reported as an asterisk through CharAt. Its
    /// length follows the source, and a null source has length 0.
    /// </summary>
    internal class AsteriskPasswordTransformation : Object, ICharSequence
    {
        private readonly ICharSequence _source;

        /// <summary>
        /// Only the source is kept; the view argument is not stored.
        /// </summary>
        public AsteriskPasswordTransformation(ICharSequence source, Android.Views.View view)
        {
            _source = source;
        }

        public char CharAt(int index)
        {
            return '*';
        }

        public int Length()
        {
            return (_source == null) ? 0 : _source.Length();
        }

        public ICharSequence SubSequenceFormatted(int start, int end)
        {
            // Sub-sequences are copied from the source text into a new Java string, or null is
            // returned when there is no source.
            return _source == null ? null : new String(_source.SubSequence(start, end));
        }

        public IEnumerator GetEnumerator()
        {
            return ((IEnumerable<char>) _source)?.GetEnumerator();
        }

        IEnumerator<char> IEnumerable<char>.GetEnumerator()
        {
            return ((IEnumerable<char>) _source)?.GetEnumerator();
        }
    }
}
