// Stand-in for Xamarin.Essentials' Android part (Platform): the members that take Android types, kept here so the Essentials stand-in needs no Android.
using Android.App;
using Android.Content.PM;
using Android.OS;

namespace Xamarin.Essentials
{
    public static class Platform
    {
        /// <summary>Hands Essentials the activity: from now on MainThread posts its work to this activity's UI thread.</summary>
        public static void Init(Activity activity, Bundle bundle)
        {
            MainThread.Dispatcher = activity.RunOnUiThread;
        }

        /// <summary>
        /// Essentials completes its own pending permission requests here. The Essentials stand-in never asks Android for a
        /// permission, so there is none to complete.
        /// </summary>
        public static void OnRequestPermissionsResult(int requestCode, string[] permissions, Permission[] grantResults)
        {
        }
    }
}
