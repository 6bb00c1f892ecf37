using Android.Content;
using Android.Gms.Common;
using Android.OS;
using AndroidX.Fragment.App;

namespace BelteZo.Droid { }
