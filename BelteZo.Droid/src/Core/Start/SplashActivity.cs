/*
 * Launcher activity shown first with the splash theme; NoHistory keeps it off the back stack. In
 * the PROD environment it starts App Center analytics and crash reporting and ignores any failure.
 * It then initializes Xamarin.Essentials and creates the shared EvvaDor instance that
 * IntroductivePageActivity later uses to register the push token.
 */
using Android.App;
using Android.OS;
using Microsoft.AppCenter;
using Microsoft.AppCenter.Analytics;
using Microsoft.AppCenter.Crashes;
using BelteZo.Base.Services.Helpers;
using BelteZo.Core.Modules.Start;
using BelteZo.Droid.Base;
using BelteZo.Droid.Monitoring;
using System;
using Xamarin.Essentials;
using Com.Evvador.Android.Sdk;


namespace BelteZo.Droid.Core.Start
{
    [Activity(MainLauncher = true,
        Theme = "@style/SplashTheme",
        Icon = "@mipmap/ic_launcher",
        RoundIcon = "@mipmap/ic_launcher_round",
        ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait, NoHistory = true, Exported = true)]
    public class SplashActivity : ActivityBase<StartViewModel>
    {
        protected override int LayoutId => 0;
        public SplashActivity()
        {
        }

        public SplashActivity(IntPtr handle, Android.Runtime.JniHandleOwnership transfer) : base(handle, transfer)
        {
        }

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            // Other environments skip App Center, and the empty catch lets startup go on if App
            // Center fails to start.
            if (Environments.Current == "PROD")
            {
                try
                {
                    var appSecret = "YOUR_APPCENTER_APP_SECRET";
                    AppCenter.Start(appSecret, typeof(Analytics), typeof(Crashes));
                }
                catch
                {
                }
            }

            // Xamarin.Essentials is initialized with this activity and its saved state before any
            // Essentials API is used.
            Platform.Init(this, savedInstanceState);

            // Creates the shared EvvaDor instance once; IntroductivePageActivity reads it to
            // register the push token.
            if (AndroidEvvaDorEventTracker.EvvaDorApiInstance == null)
            {
                AndroidEvvaDorEventTracker.EvvaDorApiInstance = EvvaDorAPI.GetDefaultInstance(this.ApplicationContext);
            }
        }
    }
}
