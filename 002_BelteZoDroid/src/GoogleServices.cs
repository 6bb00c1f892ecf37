using Android.Content;
using Android.Gms.Common;
using Android.OS;
using AndroidX.Fragment.App;
using BelteZo.Base.UI.Helpers;
using BelteZo.UI.Android.Helpers;
using BelteZo.UI.Android.ViewControllers;

namespace BelteZo.Droid { }
