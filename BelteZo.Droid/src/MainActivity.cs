using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Net;
using Android.OS;
using Android.Runtime;
using Firebase.Messaging;
using AndroidX.Fragment.App;

namespace BelteZo.Droid { }
