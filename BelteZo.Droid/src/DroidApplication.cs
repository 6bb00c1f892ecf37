using Android.App;
using Android.Runtime;
using Com.Scottyab.Rootbeer;
using Com.UXCam;
using Firebase.Analytics;
using Xamarin.Essentials;
using Application = Android.App.Application;

namespace BelteZo.Droid { }
