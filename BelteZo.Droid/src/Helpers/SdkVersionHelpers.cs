/*
 * Answers whether the running Android SDK level, read from Build.VERSION.SdkInt through
 * GetBuildVersion, is below a named level or at or above it. Other helpers use these checks to
 * choose between API-specific code paths, such as the window metrics in DisplayHelpers and the
 * typeface spans in SpannableHelpers. Every Below method uses a strict less-than and every Above
 * method uses greater-or-equal, so each Above check is the exact opposite of the Below check for
 * the same level.
 */
using Android.OS;

namespace BelteZo.Droid.Helpers
{
    public static class SdkVersionHelpers
    {
        /// <summary>
        /// Uses the same Lollipop threshold as RunningBelowApi21, so the two always agree.
        /// </summary>
        public static bool RunningBelowMinimumVersion()
        {
            return GetBuildVersion() < BuildVersionCodes.Lollipop;
        }

        public static bool RunningBelowApi17()
        {
            return GetBuildVersion() < BuildVersionCodes.JellyBeanMr1;
        }

        public static bool RunningBelowApi19()
        {
            return GetBuildVersion() < BuildVersionCodes.Kitkat;
        }
        
        public static bool RunningBelowApi18()
        {
            return GetBuildVersion() < BuildVersionCodes.JellyBeanMr2;
        }
        
        public static bool RunningBelowApi21()
        {
            return GetBuildVersion() < BuildVersionCodes.Lollipop;
        }
        
        public static bool RunningBelowApi23()
        {
            return GetBuildVersion() < BuildVersionCodes.M;
        }

        public static bool RunningBelowApi24()
        {
            return GetBuildVersion() < BuildVersionCodes.N;
        }

        public static bool RunningBelowApi26()
        {
            return GetBuildVersion() < BuildVersionCodes.O;
        }

        public static bool RunningBelowApi28()
        {
            return GetBuildVersion() < BuildVersionCodes.P;
        }
        
        public static bool RunningBelowApi29()
        {
            return GetBuildVersion() < BuildVersionCodes.Q;
        }

        public static bool RunningBelowApi30()
        {
            return GetBuildVersion() < BuildVersionCodes.R;
        }
        
        /// <summary>
        /// The named level itself counts as above: on API 17 exactly this returns true, and the
        /// same holds for every RunningAbove method.
        /// </summary>
        public static bool RunningAboveApi17()
        {
            return GetBuildVersion() >= BuildVersionCodes.JellyBeanMr1;
        }

        public static bool RunningAboveApi19()
        {
            return GetBuildVersion() >= BuildVersionCodes.Kitkat;
        }

        public static bool RunningAboveApi21()
        {
            return GetBuildVersion() >= BuildVersionCodes.Lollipop;
        }

        public static bool RunningAboveApi23()
        {
            return GetBuildVersion() >= BuildVersionCodes.M;
        }

        public static bool RunningAboveApi24()
        {
            return GetBuildVersion() >= BuildVersionCodes.N;
        }

        public static bool RunningAboveApi26()
        {
            return GetBuildVersion() >= BuildVersionCodes.O;
        }

        public static bool RunningAboveApi28()
        {
            return GetBuildVersion() >= BuildVersionCodes.P;
        }

        public static bool RunningAboveApi29()
        {
            return GetBuildVersion() >= BuildVersionCodes.Q;
        }

        public static bool RunningAboveApi30()
        {
            return GetBuildVersion() >= BuildVersionCodes.R;
        }
        
        /// <summary>
        /// Every check in this class reads the level through this method.
        /// </summary>
        public static BuildVersionCodes GetBuildVersion()
        {
            return Build.VERSION.SdkInt;
        }
    }
}
