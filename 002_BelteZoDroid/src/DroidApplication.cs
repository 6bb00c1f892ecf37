using Android.App;
using Android.Gms.Ads;
using Android.Global;
using Android.Runtime;
using Com.EvvaDor.Android.Sdk;
using Com.Scottyab.Rootbeer;
using Com.UXCam;
using Firebase.Analytics;
using BelteZo.Services.DesignImplementation;
using Xamarin.Essentials;
using Application = Android.App.Application;

namespace BelteZo.Droid { }
